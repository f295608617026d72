// Stand-in for the Unity engine (UnityEngine): input from the host's one pointer, which is both
// mouse button 0 and touch 0, as a phone simulates the mouse.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool down;
		static bool wasDown;
		static Vector3 position;
		static Vector3 delta;
		static float scroll;

		internal static void Reset()
		{
			down = wasDown = false;
			position = delta = Vector3.zero;
			scroll = 0;
		}

		/// <summary>Takes this frame's pointer from the host; the origin moves to the bottom left.</summary>
		internal static void Advance()
		{
			wasDown = down;
			down = Engine.PointerDown;
			Vector3 now = new Vector3(Engine.PointerPosition.x, Screen.height - Engine.PointerPosition.y, 0);
			delta = down && !wasDown ? Vector3.zero : now - position;
			position = now;
			scroll = Engine.Scroll;
			Engine.Scroll = 0;
		}

		/// <summary>In pixels, origin bottom left.</summary>
		public static Vector3 mousePosition
		{
			get { return position; }
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down && !wasDown;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !down && wasDown;
		}

		public static int touchCount
		{
			get { return down || wasDown ? 1 : 0; }
		}

		public static Touch GetTouch(int index)
		{
			Touch t = new Touch();
			t.position = position;
			t.deltaPosition = delta;
			if (down && !wasDown)
				t.phase = TouchPhase.Began;
			else if (!down)
				t.phase = TouchPhase.Ended;
			else
				t.phase = delta == Vector3.zero ? TouchPhase.Stationary : TouchPhase.Moved;
			return t;
		}

		/// <summary>"Mouse X" and "Mouse Y" are the pointer's movement while held, a tenth per pixel.</summary>
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Mouse X":
					return down ? delta.x * 0.1f : 0f;
				case "Mouse Y":
					return down ? delta.y * 0.1f : 0f;
				case "Mouse ScrollWheel":
					return scroll;
				default:
					return 0f;
			}
		}
	}
}
