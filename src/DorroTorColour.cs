/*
 * Holds the colour palette as serialized Color fields built from 0 to 255 channel values divided
 * by 255, and hands out fixed groups of them. Each group method allocates a new array on every
 * call. Most of them pair with a names method whose strings sit at the same indexes, so a caller
 * uses index i in both. ExteriorPaints builds shading settings for the same ten exterior slots,
 * but from its own colour literals rather than from the fields. All methods are virtual, so a
 * subclass can change a group.
 */
using UnityEngine;
using System;

/// <summary>
/// Colour palette.
/// </summary>
[Serializable]
public class DorroTorColour
{
	/// <summary>
	/// Each channel is divided by 255 in float arithmetic, so 131f / 255f is about 0.514; the f
	/// suffix keeps integer division from turning every channel below 255 into 0.
	/// </summary>
	public Color VermillionRed = new Color(131f / 255f, 35f / 255f, 31f / 255f, 1);
	public Color Bourbon = new Color(50f / 255f, 34f / 255f, 19f / 255f, 1);
	public Color VenturaOrange = new Color(248f / 255f, 143f / 255f, 1f / 255f, 1);
	public Color UmberBrown = new Color(82f / 255f, 38f / 255f, 2f / 255f, 1);
	public Color TaroccoOrange = new Color(209f / 255f, 106f / 255f, 21f / 255f, 1);
	public Color VolcanoYellow = new Color(232f / 255f, 175f / 255f, 14f / 255f, 1);
	public Color PearlWhite = new Color(219f / 255f, 219f / 255f, 215f / 255f, 1);
	public Color IceSilver = new Color(252f / 255f, 252f / 255f, 252f / 255f, 1);
	/// <summary>
	/// FireBlack, Onyx and CaliperBlack hold the same values, as do IceSilver and White, but they
	/// are separate fields, so changing one leaves the others as they are.
	/// </summary>
	public Color FireBlack = new Color(5f / 255f, 2f / 255f, 18f / 255f, 1);
	public Color BladeSilver = new Color(212f / 255f, 201f / 255f, 170f / 255f, 1);
	public Color PacificBlue = new Color(7f / 255f, 104f / 255f, 139f / 255f, 1);
	public Color MantisGreen = new Color(0f / 255f, 176f / 255f, 80f / 255f, 1);
	public Color DorroTorOrange = new Color(236f / 255f, 141f / 255f, 70f / 255f, 1);
	public Color SilicaWhite = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1);
	public Color StormGrey = new Color(53f / 255f, 53f / 255f, 51f / 255f, 1);
	public Color Onyx = new Color(5f / 255f, 2f / 255f, 18f / 255f, 1);
	public Color CobaltViolet = new Color(102f / 255f, 0f / 255f, 102f / 255f, 1);
	public Color NerissaBlue = new Color(0f / 255f, 176f / 255f, 240f / 255f, 1);
	public Color Blue = new Color(29f / 255f, 26f / 255f, 92f / 255f, 1);
	public Color White = new Color(252f / 255f, 252f / 255f, 252f / 255f, 1);
	public Color Silver = new Color(201f / 255f, 201f / 255f, 201f / 255f, 1);
	/// <summary>
	/// Camo and SilicaWhite are both pure white.
	/// </summary>
	public Color Camo = new Color(255f / 255f, 255f / 255f, 255f / 255f, 1);
	/// <summary>
	/// Matches the length of ExteriorColours, ExteriorPaints and ExteriorColourNames.
	/// </summary>
	public int count = 10;
	/// <summary>
	/// Matches the six entries of CaliperColours and CaliperColourNames.
	/// </summary>
	public int caliperCount = 6;
	public Color CaliperPolished = new Color(219f / 255f, 219f / 255f, 215f / 255f, 1);
	public Color CaliperRed = new Color(150f / 255f, 0f / 255f, 0f / 255f, 1);
	public Color CaliperOrange = new Color(236f / 255f, 141f / 255f, 70f / 255f, 1);
	public Color CaliperSilver = new Color(201f / 255f, 201f / 255f, 201f / 255f, 1);
	public Color CaliperBlack = new Color(5f / 255f, 2f / 255f, 18f / 255f, 1);
	public Color CaliperYellow = new Color(226f / 255f, 197f / 255f, 20f / 255f, 1);
	//Wheels
	public Color WheelStealth = new Color(66f / 255f, 66f / 255f, 64f / 255f, 1);
	public Color WheelSilver = new Color(191f / 255f, 191f / 255f, 191f / 255f, 1);
	public Color WheelDiamondCut = new Color(242f / 255f, 242f / 255f, 242f / 255f, 1);
	//Finishes
	public Color FinishGlossCarbon = new Color(12f / 255f, 6f / 255f, 0f / 255f, 1);
	public Color FinishDarkPalladium = new Color(63f / 255f, 63f / 255f, 63f / 255f, 1);
	public Color FinishPalladium = new Color(90f / 255f, 90f / 255f, 90f / 255f, 1);
	public Material[] ExteriorColourChanges;

//--
	public virtual Color[] CaliperColours ()
	{
			// Color is a struct, so each entry is a copy; a caller can overwrite this new array
			// without changing the fields or later results.
			Color[] returnArray = new Color[6]; 

			returnArray [0] = CaliperRed;
			returnArray [1] = CaliperOrange;
			returnArray [2] = CaliperSilver;
			returnArray [3] = CaliperYellow;
			returnArray [4] = CaliperPolished;
			returnArray [5] = CaliperBlack;
			
			return returnArray;
	}
//--
	public virtual string[] CaliperColourNames ()
	{
			// Index i names index i of CaliperColours, for example index 4 is Polished for
			// CaliperPolished.
			string[] returnArray = new string[6]; 
		
			returnArray [0] = "Red";
			returnArray [1] = "Orange";
			returnArray [2] = "Silver";
			returnArray [3] = "Yellow";
			returnArray [4] = "Polished";
			returnArray [5] = "Black";
			
			return returnArray;
	}
//--
	/// <summary>
	/// Exterior colours.
	/// </summary>
	/// <returns>The colours.</returns>
	public virtual Color[] ExteriorColours ()
	{
		// Index order must match ExteriorPaints and ExteriorColourNames, for example index 7 is
		// Onyx in all three.
		Color[] returnArray = new Color[10]; 
		
		returnArray [0] = VermillionRed;
		returnArray [1] = Bourbon;
		returnArray [2] = VolcanoYellow;
		returnArray [3] = BladeSilver;
		returnArray [4] = MantisGreen;
		returnArray [5] = SilicaWhite;
		returnArray [6] = StormGrey;
		returnArray [7] = Onyx;
		returnArray [8] = Blue;
		returnArray [9] = VenturaOrange;
		
		return returnArray;
	}
//--
	public virtual CarPaintSettings[] ExteriorPaints ()
	{
			// These colours are literals, not the palette fields: index 0 uses red 0.541 while
			// VermillionRed is about 0.514, so editing a palette field leaves the paints
			// unchanged.
			CarPaintSettings[] returnArray = new CarPaintSettings[10]; 
			
			// Arguments follow the constructor order: diffuse, spec, flake, shininess, gloss,
			// reflpow, frezpow, frezfall, blend. Every entry uses one colour for all three colour
			// slots, frezpow 0.02 and blend 0; only the other floats vary.
			returnArray [0] = new CarPaintSettings(new Color(0.541f, 0f, 0f, 1), new Color(0.541f, 0f, 0f, 1f), new Color(0.541f, 0f, 0f, 1f), 6.308295f, 2.518927f, 0.3283341f, 0.02f, 6.341f, 0f);
			returnArray [1] = new CarPaintSettings(new Color(0.039f, 0.016f, 0.004f, 1f), new Color(0.039f, 0.016f, 0.004f, 1f), new Color(0.039f, 0.016f, 0.004f, 1f), 4.017344f, 2.423767f, 0.2336923f, 0.02f, 5.030575f, 0f);
			returnArray [2] = new CarPaintSettings(new Color(0.914f, 0.643f, 0.055f, 1), new Color(0.914f, 0.643f, 0.055f, 1f), new Color(0.914f, 0.643f, 0.055f, 1f), 6.01738f, 0.5532889f, 0.09120975f, 0.02f, 4.630167f, 0f);
			returnArray [3] = new CarPaintSettings(new Color(0.322f, 0.322f, 0.322f, 1), new Color(0.322f, 0.322f, 0.322f, 1f), new Color(0.322f, 0.322f, 0.322f, 1f), 7.399223f, 1.64531f, 0.0298484f, 0.02f, 0.04367905f, 0f);
			returnArray [4] = new CarPaintSettings(new Color(0.361f, 0.894f, 0.196f, 1), new Color(0.361f, 0.894f, 0.196f, 1f), new Color(0.361f, 0.894f, 0.196f, 1f), 8.526517f, 1.062899f, 0.1463306f, 0.02f, 5.976993f, 0f);
			returnArray [5] = new CarPaintSettings(new Color(0.737f, 0.737f, 0.804f, 1), new Color(0.737f, 0.737f, 0.804f, 1f), new Color(0.737f, 0.737f, 0.804f, 1f), 10f, 0.4217281f, 0.1785714f, 0.02f, 7.287418f, 0f);
			returnArray [6] = new CarPaintSettings(new Color(0.059f, 0.059f, 0.059f, 1f), new Color(0.059f, 0.059f, 0.059f, 1f), new Color(0.059f, 0.059f, 0.059f, 1f), 8.490152f, 7.942631f, 0.1354104f, 0.02f, 4.26616f, 0f);
			// Onyx and Ventura Orange share shininess 7.854506, reflpow 0.1785714 and frezfall
			// 8.214286, and differ only in colour and gloss.
			returnArray [7] = new CarPaintSettings(new Color(0.039f, 0.035f, 0.035f, 1f), new Color(0.039f, 0.035f, 0.035f, 1f), new Color(0.039f, 0.035f, 0.035f, 1f), 7.854506f, 0.8585365f, 0.1785714f, 0.02f, 8.214286f, 0f);
			returnArray [8] = new CarPaintSettings(new Color(0f, 0.071f, 0.149f, 1), new Color(0f, 0.071f, 0.149f, 1f), new Color(0f, 0.071f, 0.149f, 1f), 10f, 1.426906f, 0.1426906f, 0.02f, 7.651425f, 0f);
			returnArray [9] = new CarPaintSettings(new Color(0.984f, 0.349f, 0.012f, 1), new Color(0.984f, 0.349f, 0.012f, 1f), new Color(0.984f, 0.349f, 0.012f, 1f), 7.854506f, 1.244902f, 0.1785714f, 0.02f, 8.214286f, 0f);
			
			return returnArray;
	}
//--
	/// <summary>
	/// Exterior colour names.
	/// </summary>
	/// <returns>The names.</returns>
	public virtual string[] ExteriorColourNames ()
	{
		string[] returnArray = new string[10]; 
		
		// These are display strings; they differ from the field names by their spaces, as in
		// "Vermillion Red" for VermillionRed.
		returnArray [0] = "Vermillion Red";
		returnArray [1] = "Bourbon";
		returnArray [2] = "Volcano Yellow";
		returnArray [3] = "Blade Silver";
		returnArray [4] = "Mantis Green";
		returnArray [5] = "Silica White";
		returnArray [6] = "Storm Grey";
		returnArray [7] = "Onyx";
		returnArray [8] = "Blue";
		returnArray [9] = "Ventura Orange";
		
		return returnArray;
	}

	//--
	/// <summary>
	/// Elite exterior colours.
	/// </summary>
	/// <returns>The exterior colours.</returns>
	public virtual Color[] EliteExteriorColours ()
	{
		// Eight entries drawn differently from the standard ten: VermillionRed, VenturaOrange and
		// VolcanoYellow are shared, and UmberBrown, TaroccoOrange, PearlWhite, IceSilver and
		// FireBlack are added.
		Color[] returnArray = new Color[8]; 
		
		returnArray [0] = VermillionRed;
		returnArray [1] = VenturaOrange;
		returnArray [2] = UmberBrown;
		returnArray [3] = TaroccoOrange;
		returnArray [4] = VolcanoYellow;
		returnArray [5] = PearlWhite;
		returnArray [6] = IceSilver;
		returnArray [7] = FireBlack;		
		
		return returnArray;
	}
//--
	public virtual void EliteExteriorColourNames ()
	{
		// Index order follows EliteExteriorColours; the array stays local to the method.
		string[] names = new string[8]; 
		
		names [0] = "Vermillion Red";
		names [1] = "Ventura Orange";
		names [2] = "Umber Brown";
		names [3] = "Tarocco Orange";
		names [4] = "Volcano Yellow";
		names [5] = "Pearl White";
		names [6] = "Ice Silver";
		names [7] = "Fire Black";
	}
//--
	/// <summary>
	/// Special exterior colours.
	/// </summary>
	/// <returns>The exterior colours.</returns>
	public virtual Color[] SpecialExteriorColours ()
	{		
		// Order must match SpecialExteriorColourNames.
		Color[]returnArray = new Color[9]; 	
		
		// Five of these nine fields also appear in ExteriorColours at other indexes, for example
		// MantisGreen is 2 here and 4 there.
		returnArray [0] = BladeSilver;
		returnArray [1] = PacificBlue;
		returnArray [2] = MantisGreen;
		returnArray [3] = DorroTorOrange;
		returnArray [4] = SilicaWhite;
		returnArray [5] = StormGrey;
		returnArray [6] = Onyx;
		returnArray [7] = CobaltViolet;
		returnArray [8] = NerissaBlue;

		return returnArray;
	}
//--	
	public virtual string[] SpecialExteriorColourNames ()
	{
		string[] names = new string[9]; 	
		
		names [0] = "Blade Silver";
		names [1] = "Pacific Blue";
		names [2] = "Mantis Green";
		// Pairs with the DorroTorOrange field at index 3; the other strings likewise add spaces to
		// their field names.
		names [3] = "DorroTor Orange";
		names [4] = "Silica White";
		names [5] = "Storm Grey";
		names [6] = "Onyx";
		names [7] = "Cobalt Violet";
		names [8] = "Nerissa Blue";
		
		return names;
	}

		public virtual Color[] StandardExteriorColours() {

			// White is 252 per channel, the same values as IceSilver rather than the pure white of
			// SilicaWhite; Blue is the same field as index 8 of ExteriorColours.
			Color[]returnArray = new Color[3];
			
			returnArray [0] = Blue;
			returnArray [1] = White;
			returnArray [2] = Silver;
			
			return returnArray;
		}
//--	
		public virtual string[] StandardExteriorColourNames() {

			// Same order as StandardExteriorColours, so index 1 names the 252-per-channel White
			// field.
			string[] names = new string[3]; 
			
			names [0] = "Blue";
			names [1] = "White";
			names [2] = "Silver";
			
			return names;
		}

}
