// The start: runs the engine's frames and the user's commands (see README, "Start").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class Player
{
	public const int FramesPerSecond = 30;
	bool quit;

	/// <summary>Builds the scenes with the options and loads the first one.</summary>
	public Player(string scene, int width, int height, SceneOptions options)
	{
		Engine.Reset();
		Time.deltaTime = 1f / FramesPerSecond;
		Screen.width = width;
		Screen.height = height;
		Scenes.Register(options);
		Engine.LoadScene(scene);
		Frames(1);
	}

	public bool Quitted
	{
		get { return quit; }
	}

	/// <summary>Runs one frame; while a web request is open, real time passes with it.</summary>
	public void Frames(int count)
	{
		for (int i = 0; i < count && !quit; i++)
		{
			if (Engine.PendingRequests > 0)
				Thread.Sleep(1000 / FramesPerSecond);
			Engine.Frame();
		}
	}

	/// <summary>Runs one command line, echoing it; # starts a comment.</summary>
	public void Run(string line)
	{
		int hash = line.IndexOf('#');
		string command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
		if (command.Length == 0 || quit)
			return;
		Console.WriteLine("> " + command);
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = command.Substring(words[0].Length).Trim();
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		switch (words[0])
		{
			case "click":
				Click(n[0], n[1]);
				break;
			case "drag":
				Drag(n[0], n[1], n[2], n[3]);
				break;
			case "scroll":
				Scroll(n[0]);
				break;
			case "type":
				Type(rest);
				break;
			case "wait":
				Wait(n[0]);
				break;
			case "track":
				Track(rest == "on");
				break;
			case "screen":
				Console.Write(ScreenText());
				break;
			case "show":
				Console.Write(Show(rest));
				break;
			case "quit":
				Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>Press on one frame and release on the next, at a GUI point (origin top left).</summary>
	public void Click(float x, float y)
	{
		Engine.PointerPosition = new Vector2(x, y);
		Engine.PointerDown = true;
		Frames(1);
		Engine.PointerDown = false;
		Frames(1);
	}

	/// <summary>Press at the first point, move to the second over ten frames, release.</summary>
	public void Drag(float x1, float y1, float x2, float y2)
	{
		Engine.PointerPosition = new Vector2(x1, y1);
		Engine.PointerDown = true;
		Frames(1);
		for (int i = 1; i <= 10; i++)
		{
			Engine.PointerPosition = new Vector2(x1 + (x2 - x1) * i / 10f, y1 + (y2 - y1) * i / 10f);
			Frames(1);
		}
		Engine.PointerDown = false;
		Frames(1);
	}

	public void Scroll(float amount)
	{
		Engine.Scroll = amount;
		Frames(1);
	}

	/// <summary>The text replaces what the text field clicked last holds.</summary>
	public void Type(string text)
	{
		Engine.TypedText = text;
		Frames(1);
	}

	public void Wait(float seconds)
	{
		Frames((int)Math.Round(seconds * FramesPerSecond));
	}

	/// <summary>The AR marker is seen or lost.</summary>
	public void Track(bool seen)
	{
		foreach (Tracking t in Scenes.Trackers)
			t.track = seen;
		Frames(1);
	}

	public void Quit()
	{
		if (quit)
			return;
		Engine.Quit();
		quit = true;
	}

	/// <summary>Every text and button the GUI drew in the last frame, with its rect.</summary>
	public string ScreenText()
	{
		StringBuilder s = new StringBuilder();
		foreach (DrawnItem d in GUI.Drawn)
			s.AppendLine(d.kind + " \"" + d.text.Replace("\n", "\\n") + "\" " + d.rect);
		return s.ToString();
	}

	/// <summary>The state of each live object of that name; "clipboard" shows the clipboard.</summary>
	public string Show(string name)
	{
		StringBuilder s = new StringBuilder();
		if (name == "clipboard")
			s.AppendLine("clipboard: \"" + GUIUtility.systemCopyBuffer.Replace("\n", "\\n") + "\"");
		foreach (UnityEngine.Object o in Engine.FindAll(name))
		{
			if (o is GameObject)
				ShowObject(s, (GameObject)o);
			else if (o is Material)
				ShowMaterial(s, (Material)o, "material");
			else
				s.AppendLine(o.GetType().Name + " " + o.name);
		}
		if (s.Length == 0)
			s.AppendLine("nothing named " + name);
		return s.ToString();
	}

	static void ShowObject(StringBuilder s, GameObject go)
	{
		s.AppendLine("object " + go.name + ": active " + go.activeSelf + (go.activeSelf && !go.activeInHierarchy ? " (parent inactive)" : "")
			+ ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles
			+ ", components " + string.Join(", ", go.GetComponents(typeof(Component)).Select(c => c.GetType().Name)));
		foreach (Behaviour b in go.GetComponents(typeof(Behaviour)))
		{
			if (b is AudioSource)
			{
				AudioSource a = (AudioSource)b;
				s.AppendLine("  audio " + (a.clip != null ? a.clip.name : "none") + ": playing " + a.isPlaying + ", time " + a.time.ToString("F2", CultureInfo.InvariantCulture));
			}
			else if (b is Camera)
			{
				Camera c = (Camera)b;
				s.AppendLine("  camera: clear " + c.clearFlags + ", background " + c.backgroundColor);
			}
			else if (b is Animation)
			{
				AnimationState doors = ((Animation)b)["doors"];
				if (doors != null)
					s.AppendLine("  animation doors: playing " + doors.enabled + ", time " + doors.normalizedTime.ToString("F2", CultureInfo.InvariantCulture));
			}
			if (!(b is Camera || b is AudioSource || b is Animation))
				s.AppendLine("  " + b.GetType().Name + ": enabled " + b.enabled
					+ (b is Blur ? ", blurSize " + ((Blur)b).blurSize.ToString("F2", CultureInfo.InvariantCulture) : "")
					+ (b is Tracking ? ", track " + ((Tracking)b).track : ""));
		}
		Renderer r = go.GetComponent<Renderer>();
		if (r == null)
			return;
		s.AppendLine("  renderer: enabled " + r.enabled);
		Material[] slots = r.sharedMaterials;
		for (int i = 0; i < slots.Length; i++)
			ShowMaterial(s, slots[i], "  slot " + i);
		if (r is SkinnedMeshRenderer)
			s.AppendLine("  blend shape 0: " + ((SkinnedMeshRenderer)r).GetBlendShapeWeight(0).ToString("F1", CultureInfo.InvariantCulture));
	}

	static void ShowMaterial(StringBuilder s, Material m, string label)
	{
		s.AppendLine(label + ": " + (m == null ? "none" : m.ToString()));
	}
}
