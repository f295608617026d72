using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A run of the player in one of its scenes at 1024x768, with its printed lines captured. It
/// fails the test if a script threw.
/// </summary>
public sealed class Session : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	public readonly Player Player;

	public Session(string scene = Scenes.Main, SceneOptions options = null)
	{
		Console.SetOut(output);
		Player = new Player(scene, 1024, 768, options ?? new SceneOptions());
		Player.Wait(1);
	}

	public void Run(params string[] lines)
	{
		foreach (string line in lines)
			Player.Run(line);
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	/// <summary>Whether the GUI drew this text in the last frame.</summary>
	public bool Shows(string text)
	{
		return GUI.Drawn.Any(d => d.text == text);
	}

	/// <summary>Whether the GUI drew a button at this rect's top left in the last frame.</summary>
	public bool ButtonAt(float x, float y)
	{
		return GUI.Drawn.Any(d => d.kind == "button" && Math.Abs(d.rect.x - x) < 1 && Math.Abs(d.rect.y - y) < 1);
	}

	public static T Find<T>(string name) where T : UnityEngine.Object
	{
		return Engine.FindAll(name).OfType<T>().Single();
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Engine.Exceptions);
	}
}
