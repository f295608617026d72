/*
 * Holds one car paint setup, three colours and six shading floats, set in argument order by the
 * full constructor; the empty constructor leaves every field at its default.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPaintSettings
{
	public CarPaintSettings (Color diffuse, Color spec, Color flake, float shininess, float gloss, float reflpow, float frezpow, float frezfall, float blend)
	{
		this.diffuse = diffuse;
		this.spec = spec;
		this.flake = flake;
		this.shininess = shininess;
		this.gloss = gloss;
		this.reflpow = reflpow;
		this.frezpow = frezpow;
		this.frezfall = frezfall;
		this.blend = blend;
	}

	public CarPaintSettings ()
	{
	}

	public Color diffuse;
	public Color spec;
	public Color flake;
	public float shininess;
	public float gloss;
	public float reflpow;
	public float frezpow;
	public float frezfall;
	public float blend;
}
