/*
 * Applies named interior colour sets to eight materials. Each InteriorColour holds one Color per
 * material slot, and SetInteriorColour picks a set by its string name and writes each colour into
 * the Material field of the same name; Start and OnApplicationQuit both apply the default set.
 */
using UnityEngine;
using System;

/// <summary>
/// Interior colour.
/// </summary>
[Serializable]
public class InteriorColour
{
	public Color piping;
	public Color int_stitch;
	public Color int_leather_seat_1opt;
	public Color int_leather_seat_1;
	public Color int_leather_seat_2;
	public Color int_leather_dash;
	public Color int_leather_screensurround;
	public Color int_leather_LOWER;
}

/// <summary>
/// Interior colours.
/// </summary>
[Serializable]
public class InteriorColours : MonoBehaviour
{		
	public Material piping;
	public Material int_stitch;
	public Material int_leather_seat_1opt;
	public Material int_leather_seat_1;
	public Material int_leather_seat_2;
	public Material int_leather_dash;
	public Material int_leather_screensurround;
	public Material int_leather_LOWER;

	//Interior White
	public InteriorColour interiorWhite;
	
	//Interior Brown
	public InteriorColour interiorBrown;
	
	//Interior Red
	public InteriorColour interiorRed;
	
	//Interior Black
	public InteriorColour interiorBlack;
	
	//Default 
	public InteriorColour interiorDefault;

//--
	public virtual void Start ()
	{
		SetInteriorColour("default");
	}
//--
	public virtual void OnApplicationQuit ()
	{
		// Applying the default again on quit leaves the materials on those colours when play
		// stops.
		SetInteriorColour("default");
	}
//--

	/// <summary>
	/// Sets the interior colour.
	/// </summary>
	/// <param name="c">Colour name.</param>
	public virtual void SetInteriorColour (string c)
	{
		// Starting from interiorWhite makes any unmatched name, such as "White", fall back to the
		// white set instead of leaving interior null.
		InteriorColour interior = interiorWhite;
		if (c == "interiorWhite") {
			interior = interiorWhite;
		} else if (c == "interiorBrown"){
			interior = interiorBrown;
		} else if (c == "interiorRed"){
			interior = interiorRed;
		} else if (c == "interiorBlack"){
			interior = interiorBlack;
		} else if (c == "default"){
			interior = interiorDefault;
			Debug.Log ("reset to default");
		}

		// The colour is set on the Material objects themselves, so every renderer sharing one of
		// these materials changes together.
		piping.color = interior.piping;
		int_stitch.color = interior.int_stitch;
		int_leather_seat_1opt.color = interior.int_leather_seat_1opt;
		int_leather_seat_1.color = interior.int_leather_seat_1;
		int_leather_seat_2.color = interior.int_leather_seat_2;
		int_leather_dash.color = interior.int_leather_dash;
		int_leather_screensurround.color = interior.int_leather_screensurround;
		int_leather_LOWER.color = interior.int_leather_LOWER;
	}
}
