/*
 * Keeps one colour in step across four forms: hex text, RGB from 0 to 255, HSV with hue in degrees
 * and saturation and value from 0 to 100, and a Unity Color. The S-suffixed fields hold text a
 * user edits; the updateColorFrom methods parse that text, convert it to the other forms and call
 * updateColor to refresh color. Several conversions also rewrite rgbS, hsvS or hexS. After each
 * update path the I-suffixed arrays refer to the same array objects as rgb and hsv.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PaintColour
{
	/// <summary>
	/// Field initializers run first; this then sets rgb to white and fills the text arrays, so rgb,
	/// rgbS and hex agree on FFFFFF while color keeps its default until updateColor runs.
	/// </summary>
	public PaintColour ()
	{
		rgbI = new int[3];
		hsvI = new int[3];
		// The starting state is white with HSV all zeros.
		hex = "FFFFFF";
		hexS = "FFFFFF";
		rgb = new int[] {255, 255, 255};
		rgbS = new string[] {"255", "255", "255"};
		hsv = new int[3];
		hsvS = new string[] {"0", "0", "0"};
	}

	public virtual void updateColor ()
	{
		// Reads rgb, not the text fields, so each path writes rgb before calling this; for example
		// 128 gives 128 / 255, about 0.502.
		color.r = rgb [0] / 255f;
		color.g = rgb [1] / 255f;
		color.b = rgb [2] / 255f;
		color.a = alpha;
	}

	public virtual void updateRGBFromColor ()
	{
		// The f0 format rounds to a whole number, so 0.502 becomes "128"; only rgbS and alpha
		// change here, while rgb, hex and HSV stay as they were.
		rgbS [0] = (color.r * 255f).ToString ("f0");
		rgbS [1] = (color.g * 255f).ToString ("f0");
		rgbS [2] = (color.b * 255f).ToString ("f0");
		alpha = color.a;
	}

	public virtual void updateColorFromHex ()
	{
		hex = hexS;
		rgbFromHex (hex);
		hsvFromHex (hex);
		// From here rgbI and rgb are one array, as are hsvI and hsv, so a write through either
		// name shows in both.
		rgbI = rgb;
		hsvI = hsv;
	}

	public virtual void updateColorFromRGB ()
	{
		// Reads the user-edited strings, kept to 0 to 255, then derives hex and HSV from them.
		rgb [0] = Mathf.Clamp (UnityBuiltins.parseInt (rgbS [0]), 0, 255);
		rgb [1] = Mathf.Clamp (UnityBuiltins.parseInt (rgbS [1]), 0, 255);
		rgb [2] = Mathf.Clamp (UnityBuiltins.parseInt (rgbS [2]), 0, 255);
		hexFromRGB (rgb);
		hsvFromRGB (rgb);
		rgbI = rgb;
		hsvI = hsv;
	}

	public virtual void updateHSVSFromHSV ()
	{
		hsvS [0] = hsv [0].ToString ();
		hsvS [1] = hsv [1].ToString ();
		hsvS [2] = hsv [2].ToString ();
	}

	public virtual void updateColorFromHSV ()
	{
		// Unlike the RGB path these values are not clamped; rgbFromHSV divides saturation and
		// value by 100.
		hsv [0] = UnityBuiltins.parseInt (hsvS [0]);
		hsv [1] = UnityBuiltins.parseInt (hsvS [1]);
		hsv [2] = UnityBuiltins.parseInt (hsvS [2]);
		hexFromHSV (hsv);
		rgbFromHSV (hsv);
		rgbI = rgb;
		hsvI = hsv;
	}

	public virtual void rgbFromHex (string hex)
	{
		this.hex = hex;
		hexS = hex;
		// Reads the first six characters as RRGGBB, high digit times 16 plus low digit, so "C8"
		// gives 12 * 16 + 8 = 200; a string shorter than six characters throws on indexing.
		var r = HexToInt (hex [1]) + HexToInt (hex [0]) * 16;
		var g = HexToInt (hex [3]) + HexToInt (hex [2]) * 16;
		var b = HexToInt (hex [5]) + HexToInt (hex [4]) * 16;
		rgb [0] = r;
		rgb [1] = g;
		rgb [2] = b;		
		rgbI = rgb;

	}

	public virtual void hsvFromHex (string hex)
	{
		this.hex = hex;
		hexS = hex;
		rgbFromHex (hex);
		hsvFromRGB (rgb);
		updateColor ();

	}

	public virtual string GetHex (int @decimal)
	{
		// Maps 0 to 15 onto one uppercase hex digit, the range hexFromRGB produces for channels
		// from 0 to 255.
		string hexChars = "0123456789ABCDEF";
		return hexChars [@decimal].ToString ();
	}

	public virtual int HexToInt (char hexChar)
	{
		// Upper-casing lets lowercase digits parse; any character outside 0 to 9 and A to F gives
		// 0.
		string digit = hexChar.ToString ().ToUpper ();
		int result;
		if (digit == "0") {
			result = 0;
		} else if (digit == "1") {
			result = 1;
		} else if (digit == "2") {
			result = 2;
		} else if (digit == "3") {
			result = 3;
		} else if (digit == "4") {
			result = 4;
		} else if (digit == "5") {
			result = 5;
		} else if (digit == "6") {
			result = 6;
		} else if (digit == "7") {
			result = 7;
		} else if (digit == "8") {
			result = 8;
		} else if (digit == "9") {
			result = 9;
		} else if (digit == "A") {
			result = 10;
		} else if (digit == "B") {
			result = 11;
		} else if (digit == "C") {
			result = 12;
		} else if (digit == "D") {
			result = 13;
		} else if (digit == "E") {
			result = 14;
		} else if (digit == "F") {
			result = 15;
		} else {
			result = 0;
		}
		return result;
	}

	public virtual void hexFromRGB (int[] rgb)
	{
		this.rgb = rgb;
		rgbS [0] = rgb [0].ToString ();
		rgbS [1] = rgb [1].ToString ();
		rgbS [2] = rgb [2].ToString ();
		var r = rgb [0];
		var g = rgb [1];
		var b = rgb [2];		
		
		// r / 16 is integer division and r % 16 the remainder, so 200 gives "C" and "8", and 5
		// gives "05", keeping two digits per channel.
		var firstHexR = GetHex ((int)Mathf.Floor (r / 16));
		var secondHexR = GetHex ((int)Mathf.Round (r % 16));
		var firstHexG = GetHex ((int)Mathf.Floor (g / 16));
		var secondHexG = GetHex ((int)Mathf.Round (g % 16));
		var firstHexB = GetHex ((int)Mathf.Floor (b / 16));
		var secondHexB = GetHex ((int)Mathf.Round (b % 16));


		this.hex = firstHexR + secondHexR + firstHexG + secondHexG + firstHexB + secondHexB;


		hexS = this.hex;
		updateColor ();

	}

	public virtual void hsvFromRGB (int[] rgb)
	{
		this.rgb = rgb;
		rgbS [0] = rgb [0].ToString ();
		rgbS [1] = rgb [1].ToString ();
		rgbS [2] = rgb [2].ToString ();

		var r = (float)rgb [0];
		var g = (float)rgb [1];
		var b = (float)rgb [2];		

		var cMin = Mathf.Min (Mathf.Min (r, g), b);
		var cMax = Mathf.Max (Mathf.Max (r, g), b);		
		var delta = cMax - cMin;
		var computedV = cMax;
		float computedH = 0;
		float computedS = 0;
//  h is handled at the bottom of the function
		if (cMax == cMin) {
			computedH = 0;
		} else {
			// When two channels tie for the maximum, red wins, then green. Example: (255, 0, 128)
			// gives 60 * (-128 / 255), about -30.1, which the C# % keeps negative, so the step
			// below adds 360 for about 329.9, rounded to 330.
			if (cMax == r) {
				computedH = 60 * ((g - b) / (cMax - cMin)) % 360;
			} else {
				if (cMax == g) {
					computedH = 60 * ((b - r) / (cMax - cMin)) + 120;
				} else {
					if (cMax == b) {
						computedH = 60 * ((r - g) / (cMax - cMin)) + 240;
					}
				}
			}
		}
		if (computedH < 0) {
			computedH = computedH + 360;
		}

		// A cMax of 0 means black, and setting saturation to 0 avoids dividing by zero; otherwise
		// (255, 0, 0) gives 1 - 0 / 255 = 1, stored as 100.
		if (cMax == 0) {
			computedS = 0;
		} else {
			computedS = 1 - cMin / cMax;
		}

		hsv [0] = (int)Mathf.Round (computedH);
		hsv [1] = (int)Mathf.Round (computedS * 100);
		// 0.3921 is close to 100 / 255, so value runs from 0 to 100: 255 * 0.3921 = 99.99, rounded
		// to 100.
		hsv [2] = (int)Mathf.Round (computedV * 0.3921f);
		
		hsvI = hsv;

		updateColor ();

	}

	public virtual void hexFromHSV (int[] hsv)
	{
		this.hsv = hsv;
		hsvS [0] = hsv [0].ToString ();
		hsvS [1] = hsv [1].ToString ();
		hsvS [2] = hsv [2].ToString ();
		// rgb, rgbS and hex are all rebuilt from the same HSV, so every form matches after this
		// call.
		rgbFromHSV (hsv);
		hexFromRGB (rgb);
		updateColor ();

	}

	public virtual void rgbFromHSV (int[] hsv)
	{
		this.hsv = hsv;
		hsvS [0] = hsv [0].ToString ();
		hsvS [1] = hsv [1].ToString ();
		hsvS [2] = hsv [2].ToString ();	
	
		var hue = (float)hsv [0];
		var sat = hsv [1] / 100f;
		var bright = hsv [2] / 100f;
		// The hue sector is 0 to 5. A hue of 360 wraps to sector 0 through the % 6, and its
		// fraction within the sector with it.
		var var_H = Mathf.Floor (hue / 60 % 6);
		// var_i is the fraction through the sector; hue 240 with saturation and value 100 gives
		// sector 4, fraction 0, p 0, q 1 and t 0, so (0, 0, 255) below.
		var var_i = hue / 60 % 6 - var_H;
		var var_p = bright * (1 - sat);
		var var_q = bright * (1 - var_i * sat);
		var var_t = bright * (1 - (1 - var_i) * sat);
		var var_c = new float[]{};

		var hInt = var_H;

		// Only sectors 0 to 5 fill var_c; a negative hue gives a negative sector and leaves var_c
		// empty, so the indexing below throws.
		if (hInt == 0) {
			var_c = new float[] {bright, var_t, var_p};
		} else if (hInt == 1) {
			var_c = new float[] {var_q, bright, var_p};
		} else if (hInt == 2) {
			var_c = new float[] {var_p, bright, var_t};
		} else if (hInt == 3) {
			var_c = new float[] {var_p, var_q, bright};
		} else if (hInt == 4) {
			var_c = new float[] {var_t, var_p, bright};
		} else if (hInt == 5) {
			var_c = new float[] {bright, var_p, var_q};
		}
        
		// Scaling by 256 and clamping to 0 to 255 means a value of 100 gives 256, which is clamped
		// to 255, and a saturation above 100 cannot give a channel below 0.
		var r = Mathf.Clamp (Mathf.Round (var_c [0] * 256), 0, 255);
		var g = Mathf.Clamp (Mathf.Round (var_c [1] * 256), 0, 255);
		var b = Mathf.Clamp (Mathf.Round (var_c [2] * 256), 0, 255);

		rgb [0] = (int)r;
		rgb [1] = (int)g;
		rgb [2] = (int)b;
		rgbI = rgb;
		updateColor ();

	}

	public virtual void inputUpdate ()
	{
		var curColor = new Color ();
		var curAlpha = 1f;
		var curHex = "FFFFFF";
		var curRGB = new int[3];
		var curHSV = new int[3];
		var curRGBI = new int[3];
		var curHSVI = new int[3];
		var curHexS = "FFFFFF";
		var curRGBS = new string[3];
		var curHSVS = new string[3];
		if (curRGBS [0] == curRGBI [0].ToString () && curRGBS [1] == curRGBI [1].ToString () && curRGBS [2] != curRGBI [2].ToString ()) {
			
		}
	}


	public Color color;
	public float alpha = 1f;
	public string hex = "FFFFFF";
	public int[] rgb = new int[3];
	public int[] hsv = new int[3];
	public int[] rgbI = new int[3];
	public int[] hsvI = new int[3];
	public string hexS = "FFFFFF";
	public string[] rgbS = new string[3];
	public string[] hsvS = new string[3];
}
