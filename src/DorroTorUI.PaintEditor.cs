/*
 * Draws the exterior paint editor as an immediate-mode panel that edits the material in
 * DorroTorColours.ExteriorColourChanges chosen by discoverModePaintSelected. A toggle button shows
 * or hides the panel. While it is open, each GUI pass reads the diffuse, spec and flake colours
 * and five float properties from that material, shows them in sliders and text fields, and writes
 * every result straight back. The edited material is then copied into DorroTorPaint, and the Copy
 * and Email buttons build their text from that copy. The remaining helpers wrap a value once by
 * its range before clamping, or forward a parameterless call to a three-argument overload.
 */
using UnityEngine;

public partial class DorroTorUI : MonoBehaviour
{
	/// <summary>
	/// Runs once per GUI pass and caches nothing between passes, so each control reads its value
	/// from the material and writes its result back within the same pass. Every rectangle here is
	/// scaled from w and h.
	/// </summary>
	public virtual void PaintColourUI()
	{
		// A square button near the bottom edge. With w=1000 and h=800 it sits at x=320, y=720 and
		// is 60 wide and 60 tall.
		Rect posRect = new Rect(w * 0.32f, h - (w * 0.08f), w * 0.06f, w * 0.06f);
		DrawTextureWithTexCoordsColor(posRect, buttonTextures, GetCoords("ButtonGrey"), new Color(1, 1, 1, 1));
		// The invisible toggle lies over the drawn grey button, so a click flips showHidePaintUI
		// while the visible art comes from the textures drawn around it.
		showHidePaintUI = GUI.Toggle(posRect, showHidePaintUI, string.Empty, invisible);
		if (showHidePaintUI)
		{
			// The icon is drawn inside the same button through UpsizeRect with 0.8. Minus shows
			// while the panel is open, and Paint shows while it is closed.
			posRect = UpsizeRect(posRect, 0.8f);
			GUI.DrawTextureWithTexCoords(posRect, buttonTextures, GetCoords("Minus"));
		}
		else
		{
			posRect = UpsizeRect(posRect, 0.8f);
			GUI.DrawTextureWithTexCoords(posRect, buttonTextures, GetCoords("Paint"));
		}
		// When the panel is closed nothing below runs, so the material is neither read nor
		// written.
		if (!(showHidePaintUI))
		{
			return;
		}
		string[] names = DorroTorColours.ExteriorColourNames();
		Color[] eColours = DorroTorColours.ExteriorColours();
		// Background panel. With w=1000 and h=800 it spans x 600..1000 and y 400..800, and every
		// slider, swatch and value row below is placed relative to it.
		Rect colourRect = new Rect(w * 0.6f, h * 0.5f, w * 0.4f, h * 0.5f);
		DrawTextureWithTexCoordsColor(colourRect, buttonTextures, GetCoords("White"), new Color(1, 1, 1, 0.65f), true);
		// A title strip one row (h*0.05) above the panel. The Copy and Email buttons later reuse
		// this rect after it is moved up one more row.
		Rect textRect = new Rect(colourRect.x, colourRect.y - (h * 0.05f), w * 0.4f, h * 0.05f);
		DrawTextureWithTexCoordsColor(textRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(textRect, names[discoverModePaintSelected] + ": Diffuse(HSV), Spec(HSV), Flake(HSV)");
		PaintColour paintHSV = new PaintColour();
		// The same block repeats for _Color, _SpecColor and _paintColor2: read the colour, build
		// the HSV controls, then write the result back.
		paintHSV.color = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetColor("_Color");
		// Both conversions run on the colour just read from the material, before the first slider
		// reads hsv.
		paintHSV.updateRGBFromColor();
		paintHSV.updateColorFromRGB();
		Rect sliderR = new Rect(colourRect.x + (w * 0.1f), colourRect.y, w * 0.14f, h * 0.05f);
		// The int cast truncates, so hue moves in whole steps from 0 to 359.
		paintHSV.hsv[0] = (int)GUI.HorizontalSlider(sliderR, paintHSV.hsv[0], 0, 359);
		Rect sliderG = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.05f), w * 0.14f, h * 0.05f);
		// Saturation runs from 0 to 100, so white and greys keep their colour. Brightness runs from
		// 1 to 100, not 0, so it cannot be dragged down to zero.
		paintHSV.hsv[1] = (int)GUI.HorizontalSlider(sliderG, paintHSV.hsv[1], 0f, 100f);
		Rect sliderB = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.1f), w * 0.14f, h * 0.05f);
		paintHSV.hsv[2] = (int)GUI.HorizontalSlider(sliderB, paintHSV.hsv[2], 1f, 100f);
		// Called after all three sliders and before the text fields read hsvS, so it sees this
		// pass's slider values.
		paintHSV.updateHSVSFromHSV();
		// The slider rects are reused for the text fields. Moved to the panel's left edge and
		// narrowed to w*0.1, they form a column left of the sliders.
		sliderR.x = colourRect.x;
		sliderG.x = colourRect.x;
		sliderB.x = colourRect.x;
		sliderR.width = w * 0.1f;
		sliderG.width = w * 0.1f;
		sliderB.width = w * 0.1f;
		paintHSV.hsvS[0] = GUI.TextField(sliderR, paintHSV.hsvS[0]);
		paintHSV.hsvS[1] = GUI.TextField(sliderG, paintHSV.hsvS[1]);
		paintHSV.hsvS[2] = GUI.TextField(sliderB, paintHSV.hsvS[2]);
		// Called after the text fields have written hsvS, so it sees both slider and typed values.
		// Its colour goes back to the material at once.
		paintHSV.updateColorFromHSV();
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_Color", paintHSV.color);
		// A swatch left of the panel that spans the three slider rows. With w=1000 and h=800 it is
		// at x=500, y=400 and measures 100 by 120.
		Rect previewRect = new Rect(colourRect.x - (w * 0.1f), colourRect.y, w * 0.1f, h * 0.15f);
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), paintHSV.color);
		// Clicking the swatch resets the diffuse colour to this shade's entry from
		// ExteriorColours.
		if (GUI.Button(previewRect, string.Empty, invisible))
		{
			DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_Color", eColours[discoverModePaintSelected]);
		}
		// The label strip moves one swatch width further left and into the bottom quarter of the
		// swatch height. From the example above, that gives x=400, y=490 and a height of 30.
		previewRect.x = previewRect.x - (previewRect.width);
		previewRect.y = previewRect.y + (previewRect.height * 0.75f);
		previewRect.height = previewRect.height * 0.25f;
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(previewRect, "Diffuse: (HSV)");
		PaintColour paintSpecHSV = new PaintColour();
		paintSpecHSV.color = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetColor("_SpecColor");
		paintSpecHSV.updateRGBFromColor();
		paintSpecHSV.updateColorFromRGB();
		sliderR = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.15f), w * 0.14f, h * 0.05f);
		// The spec controls repeat the diffuse layout three rows (h*0.15) lower.
		paintSpecHSV.hsv[0] = (int)GUI.HorizontalSlider(sliderR, paintSpecHSV.hsv[0], 0, 359);
		sliderG = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.2f), w * 0.14f, h * 0.05f);
		paintSpecHSV.hsv[1] = (int)GUI.HorizontalSlider(sliderG, paintSpecHSV.hsv[1], 0, 100);
		sliderB = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.25f), w * 0.14f, h * 0.05f);
		paintSpecHSV.hsv[2] = (int)GUI.HorizontalSlider(sliderB, paintSpecHSV.hsv[2], 1, 100);
		paintSpecHSV.updateHSVSFromHSV();
		sliderR.x = colourRect.x;
		sliderG.x = colourRect.x;
		sliderB.x = colourRect.x;
		sliderR.width = w * 0.1f;
		sliderG.width = w * 0.1f;
		sliderB.width = w * 0.1f;
		paintSpecHSV.hsvS[0] = GUI.TextField(sliderR, paintSpecHSV.hsvS[0]);
		paintSpecHSV.hsvS[1] = GUI.TextField(sliderG, paintSpecHSV.hsvS[1]);
		paintSpecHSV.hsvS[2] = GUI.TextField(sliderB, paintSpecHSV.hsvS[2]);
		paintSpecHSV.updateColorFromHSV();
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_SpecColor", paintSpecHSV.color);
		previewRect = new Rect(colourRect.x - (w * 0.1f), colourRect.y + (h * 0.15f), w * 0.1f, h * 0.15f);
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), paintSpecHSV.color);
		if (GUI.Button(previewRect, string.Empty, invisible))
		{
			// The spec reset is plain white for every shade rather than a per-shade value.
			DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_SpecColor", Color.white);
		}
		previewRect.x = previewRect.x - (previewRect.width);
		previewRect.y = previewRect.y + (previewRect.height * 0.75f);
		previewRect.height = previewRect.height * 0.25f;
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(previewRect, "Spec: (HSV)");
		PaintColour paintFlakeHSV = new PaintColour();
		paintFlakeHSV.color = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetColor("_paintColor2");
		paintFlakeHSV.updateRGBFromColor();
		paintFlakeHSV.updateColorFromRGB();
		// The flake controls sit another three rows lower, at h*0.3 below the panel top.
		sliderR = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.3f), w * 0.14f, h * 0.05f);
		paintFlakeHSV.hsv[0] = (int)GUI.HorizontalSlider(sliderR, paintFlakeHSV.hsv[0], 0, 359);
		sliderG = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.35f), w * 0.14f, h * 0.05f);
		paintFlakeHSV.hsv[1] = (int)GUI.HorizontalSlider(sliderG, paintFlakeHSV.hsv[1], 0, 100);
		sliderB = new Rect(colourRect.x + (w * 0.1f), colourRect.y + (h * 0.4f), w * 0.14f, h * 0.05f);
		paintFlakeHSV.hsv[2] = (int)GUI.HorizontalSlider(sliderB, paintFlakeHSV.hsv[2], 1, 100);
		paintFlakeHSV.updateHSVSFromHSV();
		sliderR.x = colourRect.x;
		sliderG.x = colourRect.x;
		sliderB.x = colourRect.x;
		sliderR.width = w * 0.1f;
		sliderG.width = w * 0.1f;
		sliderB.width = w * 0.1f;
		paintFlakeHSV.hsvS[0] = GUI.TextField(sliderR, paintFlakeHSV.hsvS[0]);
		paintFlakeHSV.hsvS[1] = GUI.TextField(sliderG, paintFlakeHSV.hsvS[1]);
		paintFlakeHSV.hsvS[2] = GUI.TextField(sliderB, paintFlakeHSV.hsvS[2]);
		paintFlakeHSV.updateColorFromHSV();
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_paintColor2", paintFlakeHSV.color);
		previewRect = new Rect(colourRect.x - (w * 0.1f), colourRect.y + (h * 0.3f), w * 0.1f, h * 0.15f);
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), paintFlakeHSV.color);
		if (GUI.Button(previewRect, string.Empty, invisible))
		{
			// The flake reset uses one fixed grey for every shade.
			DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetColor("_paintColor2", new Color(0.611764f, 0.611764f, 0.611764f, 1f));
		}
		previewRect.x = previewRect.x - (previewRect.width);
		previewRect.y = previewRect.y + (previewRect.height * 0.75f);
		previewRect.height = previewRect.height * 0.25f;
		DrawTextureWithTexCoordsColor(previewRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(previewRect, "Flake: (HSV)");
		// The float properties take a column at w*0.25 inside the panel, two rows each: a label
		// showing the value to two decimals, then its slider.
		Rect shineRect = new Rect(colourRect.x + (w * 0.25f), colourRect.y, w * 0.14f, h * 0.05f);
		DrawTextureWithTexCoordsColor(shineRect, buttonTextures, GetCoords("White"), Color.black);
		// The label reads the value before this pass's slider changes it, so a drag shows up in
		// the text one pass later.
		GUI.Label(shineRect, "Shininess:" + DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Shininess").ToString("f2"));
		shineRect.y = shineRect.y + (h * 0.05f);
		float shineValue = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Shininess");
		// The lower bound of 0.01 keeps shininess above zero.
		shineValue = GUI.HorizontalSlider(shineRect, shineValue, 0.01f, 10f);
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetFloat("_Shininess", shineValue);
		Rect glossRect = new Rect(colourRect.x + (w * 0.25f), colourRect.y + (h * 0.1f), w * 0.14f, h * 0.05f);
		DrawTextureWithTexCoordsColor(glossRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(glossRect, "Gloss:" + DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Gloss").ToString("f2"));
		glossRect.y = glossRect.y + (h * 0.05f);
		float glossValue = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Gloss");
		glossValue = GUI.HorizontalSlider(glossRect, glossValue, 0f, 10f);
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetFloat("_Gloss", glossValue);
		Rect reflectRect = new Rect(colourRect.x + (w * 0.25f), colourRect.y + (h * 0.2f), w * 0.14f, h * 0.05f);
		DrawTextureWithTexCoordsColor(reflectRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(reflectRect, "Reflection Power:" + DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Reflection").ToString("f2"));
		reflectRect.y = reflectRect.y + (h * 0.05f);
		float reflectValue = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_Reflection");
		// Reflection is limited to 0..1, a narrower range than the other float sliders.
		reflectValue = GUI.HorizontalSlider(reflectRect, reflectValue, 0f, 1f);
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetFloat("_Reflection", reflectValue);
		Rect frezPowRect = new Rect(colourRect.x + (w * 0.25f), colourRect.y + (h * 0.3f), w * 0.14f, h * 0.05f);
		DrawTextureWithTexCoordsColor(frezPowRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(frezPowRect, "Freznal Power:" + DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_FrezPow").ToString("f2"));
		frezPowRect.y = frezPowRect.y + (h * 0.05f);
		float frezPowValue = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_FrezPow");
		// Fresnel power ranges from 0 to 2.
		frezPowValue = GUI.HorizontalSlider(frezPowRect, frezPowValue, 0f, 2f);
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetFloat("_FrezPow", frezPowValue);
		Rect frezFalloffRect = new Rect(colourRect.x + (w * 0.25f), colourRect.y + (h * 0.4f), w * 0.14f, h * 0.05f);
		DrawTextureWithTexCoordsColor(frezFalloffRect, buttonTextures, GetCoords("White"), Color.black);
		GUI.Label(frezFalloffRect, "Freznal Falloff:" + DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_FrezFalloff").ToString("f2"));
		frezFalloffRect.y = frezFalloffRect.y + (h * 0.05f);
		float frezFalloffValue = DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].GetFloat("_FrezFalloff");
		frezFalloffValue = GUI.HorizontalSlider(frezFalloffRect, frezFalloffValue, 0f, 10f);
		DorroTorColours.ExteriorColourChanges[discoverModePaintSelected].SetFloat("_FrezFalloff", frezFalloffValue);
		// This copy runs after every edit, so the clipboard and email values read from
		// DorroTorPaint match what this pass just set.
		DorroTorPaint.CopyPropertiesFromMaterial(DorroTorColours.ExteriorColourChanges[discoverModePaintSelected]);
		// Moves the title strip up one more row and halves its width. Copy takes the left half,
		// and after the shift below, Email takes the right half.
		textRect.y = textRect.y - (h * 0.05f);
		textRect.width = textRect.width * 0.5f;
		if (GUI.Button(textRect, "Copy To Clipboard"))
		{
			// The values come from DorroTorPaint, which was just filled from the selected
			// material. The text is the shade name followed by one line per property.
			Color colDiffuse = DorroTorPaint.GetColor("_Color");
			Color colSpec = DorroTorPaint.GetColor("_SpecColor");
			Color colFlake = DorroTorPaint.GetColor("_paintColor2");
			float shiny = DorroTorPaint.GetFloat("_Shininess");
			float gloss = DorroTorPaint.GetFloat("_Gloss");
			float reflect = DorroTorPaint.GetFloat("_Reflection");
			float frez = DorroTorPaint.GetFloat("_FrezPow");
			float stren = DorroTorPaint.GetFloat("_FrezFalloff");
			string shadeName = names[discoverModePaintSelected];
			string clipboardString = null;
			clipboardString = shadeName + "\n";
			clipboardString += "Diffuse: " + colDiffuse.ToString() + "\n";
			clipboardString += "Spec: " + colSpec.ToString() + "\n";
			clipboardString += "Flake: " + colFlake.ToString() + "\n";
			clipboardString += "Shininess: " + shiny.ToString() + "\n";
			clipboardString += "Gloss: " + gloss.ToString() + "\n";
			clipboardString += "Reflection Power: " + reflect.ToString() + "\n";
			clipboardString += "Freznal Power: " + frez.ToString() + "\n";
			clipboardString += "Freznal Falloff: " + stren.ToString() + "\n";
			// A temporary TextEditor holds the text, and SelectAll followed by Copy puts it on the
			// system clipboard.
			TextEditor url = new TextEditor();
			url.content = new GUIContent(clipboardString);
			url.SelectAll();
			url.Copy();
		}
		textRect.x = textRect.x + (textRect.width);
		string sendMailStr = null;
		// The button label switches to Sending once sendingEmail has been set by an Email press
		// below.
		if (sendingEmail)
		{
			sendMailStr = "Sending";
		}
		else
		{
			sendMailStr = "Send ";
		}
		if (GUI.Button(textRect, sendMailStr + "Email"))
		{
			Color colDiffuse = DorroTorPaint.GetColor("_Color");
			Color colSpec = DorroTorPaint.GetColor("_SpecColor");
			Color colFlake = DorroTorPaint.GetColor("_paintColor2");
			float shiny = DorroTorPaint.GetFloat("_Shininess");
			float gloss = DorroTorPaint.GetFloat("_Gloss");
			float reflect = DorroTorPaint.GetFloat("_Reflection");
			float frez = DorroTorPaint.GetFloat("_FrezPow");
			float stren = DorroTorPaint.GetFloat("_FrezFalloff");
			string shadeName = names[discoverModePaintSelected];
			// The body uses the same format as the clipboard text.
			string bodyText = shadeName + "\n";
			bodyText += "Diffuse: " + colDiffuse.ToString() + "\n";
			bodyText += "Spec: " + colSpec.ToString() + "\n";
			bodyText += "Flake: " + colFlake.ToString() + "\n";
			bodyText += "Shininess: " + shiny.ToString() + "\n";
			bodyText += "Gloss: " + gloss.ToString() + "\n";
			bodyText += "Reflection Power: " + reflect.ToString() + "\n";
			bodyText += "Freznal Power: " + frez.ToString() + "\n";
			bodyText += "Freznal Falloff: " + stren.ToString() + "\n";
			sendingEmail = true;
			// The subject is the fixed prefix plus the shade name, and null is passed for the four
			// remaining parameters.
			if (iOS_PostToServices.SendMail("DorroTor P13 Paint Update : " + shadeName, new string[] { "Reviewer <reviewer@studio.example>", "Client <client@customer.example>" }, bodyText, null, null, null, null))
			{
			}
		}
	}
	/// <summary>
	/// Wraps c once by the range size, then clamps. With min 0 and max 359 the size is 360, so -10
	/// becomes 350 and 365 becomes 5. An input of 800 only drops to 440, so the clamp returns 359.
	/// </summary>
	public virtual int ClampRange(int c, int min, int max)
	{
		int nr = ((max - min) + 1);
		if (c < min)
		{
			c = c + nr;
		}
		if (c > max)
		{
			c = c - nr;
		}
		return Mathf.Clamp(c, min, max);
	}
	/// <summary>
	/// Applies the same one-step wrap as ClampRange to floats, keeping the +1 in the range size.
	/// With min 0 and max 10 the size is 11, so -2 becomes 9.
	/// </summary>
	public virtual float ClampRangeFloat(float c, float min, float max)
	{
		float nr = ((max - min) + 1);
		if (c < min)
		{
			c = c + nr;
		}
		if (c > max)
		{
			c = c - nr;
		}
		return Mathf.Clamp(c, min, max);
	}
	/// <summary>
	/// Shifts the angle by one turn only when it lies beyond -360 or 360, then clamps to min..max.
	/// With min -90 and max 90, an input of 370 becomes 10 and 400 becomes 40.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
		{
			angle = angle + 360;
		}
		if (angle > 360)
		{
			angle = angle - 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
	/// <summary>
	/// This parameterless form passes false, false and 0 to the three-argument overload.
	/// </summary>
	public virtual void DorroTorBaseDeepBaseNodes()
	{
		DorroTorBaseDeepBaseNodes(false, false, 0);
	}
}
