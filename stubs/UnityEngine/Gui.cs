// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is drawn; controls
// take the host's pointer, and every text and button drawn in a frame is kept for the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	/// <summary>One text or button drawn in the last frame, with its rect on the screen.</summary>
	public sealed class DrawnItem
	{
		public string kind;
		public string text;
		public Rect rect;
	}

	public static class GUI
	{
		enum EventKind { None, Down, Drag, Up }

		static EventKind eventKind;
		static Vector2 eventPosition;
		static int controlCount;
		static int keyboardControl;

		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;

		/// <summary>The texts and buttons of the last frame.</summary>
		public static readonly List<DrawnItem> Drawn = new List<DrawnItem>();

		internal static void Reset()
		{
			color = Color.white;
			enabled = true;
			matrix = Matrix4x4.identity;
			skin = new GUISkin();
			Drawn.Clear();
			GUIUtility.hotControl = 0;
			keyboardControl = 0;
			GUIUtility.systemCopyBuffer = "";
		}

		internal static void BeginFrame()
		{
			Drawn.Clear();
			controlCount = 0;
			Vector2 p = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			eventPosition = p;
			if (Input.GetMouseButtonDown(0))
				eventKind = EventKind.Down;
			else if (Input.GetMouseButtonUp(0))
				eventKind = EventKind.Up;
			else
				eventKind = Input.GetMouseButton(0) ? EventKind.Drag : EventKind.None;
		}

		internal static void EndFrame()
		{
			if (eventKind == EventKind.Up)
				GUIUtility.hotControl = 0;
		}

		/// <summary>The pointer in the rect's own space, with GUI.matrix undone.</summary>
		static Vector2 Local()
		{
			return matrix.inverse.MultiplyPoint(eventPosition);
		}

		/// <summary>The next control's id; a press on it while enabled makes it the hot control.</summary>
		static int Control(Rect rect)
		{
			int id = ++controlCount;
			if (eventKind == EventKind.Down && GUIUtility.hotControl == 0 && enabled && rect.Contains(Local()))
				GUIUtility.hotControl = id;
			return id;
		}

		static bool Clicked(int id, Rect rect)
		{
			return eventKind == EventKind.Up && GUIUtility.hotControl == id && rect.Contains(Local());
		}

		static void Keep(string kind, string text, Rect rect)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0));
			Vector3 c = matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y, 0));
			Vector3 d = matrix.MultiplyPoint(new Vector3(rect.x, rect.y + rect.height, 0));
			float x0 = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), x1 = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
			float y0 = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), y1 = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
			Drawn.Add(new DrawnItem { kind = kind, text = text ?? "", rect = new Rect(x0, y0, x1 - x0, y1 - y0) });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
		}

		public static void Label(Rect position, string text)
		{
			Label(position, new GUIContent(text), GUIStyle.none);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(content.text))
				Keep("label", content.text, position);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(text))
				Keep("box", text, position);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, new GUIContent(text), GUIStyle.none);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, new GUIContent(text), style);
		}

		/// <summary>Fires on the release frame when press and release both land in it.</summary>
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			int id = Control(position);
			Keep("button", content.text, position);
			return Clicked(id, position);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			int id = Control(position);
			Keep("toggle", text, position);
			return Clicked(id, position) ? !value : value;
		}

		/// <summary>A click gives the field the keyboard; it then takes the text the host types.</summary>
		public static string TextField(Rect position, string text)
		{
			int id = Control(position);
			if (Clicked(id, position))
				keyboardControl = id;
			if (keyboardControl == id && Engine.TypedText != null)
			{
				text = Engine.TypedText;
				Engine.TypedText = null;
			}
			Keep("field", text, position);
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			int id = Control(position);
			if (GUIUtility.hotControl == id && eventKind != EventKind.None)
				return leftValue + (rightValue - leftValue) * Mathf.Clamp01((Local().x - position.x) / position.width);
			return value;
		}

		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			int id = Control(position);
			if (GUIUtility.hotControl == id && eventKind != EventKind.None)
				return topValue + (bottomValue - topValue) * Mathf.Clamp01((Local().y - position.y) / position.height);
			return value;
		}
	}

	public static class GUIUtility
	{
		public static int hotControl;
		public static string systemCopyBuffer = "";

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			alignment = other.alignment;
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
			normal = new GUIStyleState { background = other.normal.background };
			hover = new GUIStyleState { background = other.hover.background };
			active = new GUIStyleState { background = other.active.background };
		}

		public static GUIStyle none
		{
			get { return new GUIStyle(); }
		}

		/// <summary>A string used as a style names a style of GUI.skin.</summary>
		public static implicit operator GUIStyle(string styleName)
		{
			return GUI.skin.GetStyle(styleName);
		}

		// A glyph is about 0.6 x the font size wide and a line 1.2 x the size high.
		float Size
		{
			get { return fontSize > 0 ? fontSize : 13; }
		}

		/// <summary>
		/// This is an estimate from the character count, where Unity measures the glyphs of the
		/// style's font: "Hello" at fontSize 10 with no padding gives 5 × 6 = 30 wide by 12 high.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			string text = content.text ?? "";
			return new Vector2(text.Length * 0.6f * Size + padding.left + padding.right, 1.2f * Size + padding.top + padding.bottom);
		}

		/// <summary>The height of the text wrapped at the width, word by word.</summary>
		public float CalcHeight(GUIContent content, float width)
		{
			float glyph = 0.6f * Size;
			float room = width - padding.left - padding.right;
			int lines = 1;
			float line = 0;
			foreach (string word in (content.text ?? "").Split(' '))
			{
				float wordWidth = word.Length * glyph;
				if (line > 0 && line + glyph + wordWidth > room)
				{
					lines++;
					line = wordWidth;
				}
				else
					line += (line > 0 ? glyph : 0) + wordWidth;
				while (line > room && room >= glyph)
				{
					lines++;
					line -= room;
				}
			}
			return lines * 1.2f * Size + padding.top + padding.bottom;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalSlider = new GUIStyle { name = "verticalslider" };
		public GUIStyle verticalSliderThumb = new GUIStyle { name = "verticalsliderthumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName)
		{
			// Only customStyles are searched, by exact name, so a built-in name such as
			// "verticalslider" logs an error and gives a blank style; Unity's skin also finds its
			// built-in styles and ignores case.
			foreach (GUIStyle s in customStyles)
				if (s.name == styleName)
					return s;
			Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return GUIStyle.none;
		}
	}

	/// <summary>Copies into the system clipboard, GUIUtility.systemCopyBuffer.</summary>
	public class TextEditor
	{
		public GUIContent content = new GUIContent("");
		bool selected;

		public void SelectAll()
		{
			selected = true;
		}

		public void Copy()
		{
			if (selected)
				GUIUtility.systemCopyBuffer = content.text;
		}
	}
}
