using System;
using UnityEngine;

[Serializable]
public class Hotspot
{
	/// <summary>
	/// This constructor leaves name, movie and all state fields at their defaults.
	/// </summary>
	public Hotspot (string name_en, string info_en, string name_cn, string info_cn, string name_de, string info_de, GameObject go, GameObject glow)
	{
		this.name_en = name_en;
		this.info_en = info_en;
		this.name_cn = name_cn;
		this.info_cn = info_cn;
		this.name_de = name_de;
		this.info_de = info_de;
		this.go = go;
		this.glow = glow;
	}

	public Hotspot ()
	{

	}

	public string name;
	public string name_en;
	public string info_en;
	public string name_cn;
	public string info_cn;
	public string name_de;
	public string info_de;
	public bool hasMovie;
	public string movie;
	public GameObject go;
	public GameObject glow;
	public GameObject glowCollider;
	/// <summary>
	/// The fields below drive the glow: scale is set in the scene, the rest while the app runs.
	/// </summary>
	public bool scale;
	public bool canTrigger;
	public bool closest;
	public float closestTime;
	public bool closestPulse;
	public float closestPulseTime;
	public float lastGlowTime;
}
