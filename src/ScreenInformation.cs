using UnityEngine;
using System;

/// <summary>
/// Screen facts shared by the GUI scripts: whether the resolution changed, font fitting, and
/// drawing with a tint.
/// </summary>
[Serializable]
public class ScreenInformation : MonoBehaviour
{
	/// <summary>
	/// True on the first frame and whenever the screen size changes; the GUI scripts refit their
	/// fonts, then clear it with ResChangeUpdatesMade.
	/// </summary>
	public bool resChanged = true;
	public Color white = Color.white;
	public Color mcorange = new DorroTorColour().DorroTorOrange;
	public Color dark_grey = new Color(64f / 255f, 64f / 255f, 64f / 255f, 1);
	private int lastWidth;
	private int lastHeight;

//--
	public virtual void Update ()
	{
		if (Screen.width != lastWidth || Screen.height != lastHeight)
		{
			resChanged = true;
			lastWidth = Screen.width;
			lastHeight = Screen.height;
		}
	}
//--
	public virtual void ResChangeUpdatesMade ()
	{
		resChanged = false;
	}
//--
	/// <summary>
	/// The largest font size at which the content fits the box: on one line when singleLine, else
	/// wrapped at the width. The style passed in keeps its own size.
	/// </summary>
	public virtual float CalculateIdealMaximumFontSize (GUIStyle style, GUIContent content, float width, float height, bool singleLine)
	{
		GUIStyle probe = new GUIStyle(style);
		int size = 1;
		while (size < 500)
		{
			probe.fontSize = size + 1;
			bool fits;
			if (singleLine)
			{
				Vector2 extent = probe.CalcSize(content);
				fits = extent.x <= width && extent.y <= height;
			}
			else
				fits = probe.CalcHeight(content, width) <= height;
			if (!fits)
				break;
			size++;
		}
		return size;
	}
//--
	// The three draws below take the tint from color and keep the alpha of GUI.color, which they
	// restore afterwards, as DorroTorUI's methods of the same names do.
	public virtual void DrawTextWithColour (Rect rect, GUIContent content, GUIStyle style, Color color)
	{
		if (content == null || style == null)
			return;
		Color oldColor = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, oldColor.a);
		GUI.Label(rect, content, style);
		GUI.color = oldColor;
	}
//--
	public virtual void DrawBoxWithColour (Rect rect, GUIStyle style, Color color)
	{
		Color oldColor = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, oldColor.a);
		GUI.Box(rect, string.Empty, style);
		GUI.color = oldColor;
	}
//--
	public virtual void DrawTextureWithTexCoordsColor (Rect rect, Texture2D texture, Rect coords, Color color)
	{
		Color oldColor = GUI.color;
		GUI.color = new Color(color.r, color.g, color.b, oldColor.a);
		GUI.DrawTextureWithTexCoords(rect, texture, coords);
		GUI.color = oldColor;
	}
}
