// dotnet run --project player -- [--scene entry|main] [--size WxH] [--language en|cn|de]
//     [--kiosk] [--explore] [SCRIPT]
// Builds the scene and runs frames of 1/30 s, reading commands from SCRIPT or standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		string scene = Scenes.Entry;
		int width = 1024, height = 768;
		SceneOptions options = new SceneOptions();
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--scene":
					scene = args[++i] == "main" ? Scenes.Main : Scenes.Entry;
					break;
				case "--size":
					string[] size = args[++i].Split('x');
					width = int.Parse(size[0]);
					height = int.Parse(size[1]);
					break;
				case "--language":
					options.language = Enum.Parse<Language>(args[++i]);
					break;
				case "--kiosk":
					options.kiosk = true;
					break;
				case "--explore":
					options.explore = true;
					break;
				default:
					input = new StreamReader(args[i]);
					break;
			}
		}
		Player player = new Player(scene, width, height, options);
		string line;
		while (!player.Quitted && (line = input.ReadLine()) != null)
			player.Run(line);
		player.Quit();
		return 0;
	}
}
