using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	// One run of the game: sets the engine stand-in up as a device would start the player, loads
	// the first scene, then runs the typed commands (Commands) one a line until `quit` or the end
	// of the input.
	public static class Runner
	{
		public const string Usage = "usage: dotnet run --project host -- [--prefs FILE] [--age over|under] [--scene NAME] [--facebook ID:NAME|none] [--playgames NAME|none] [SCRIPT]";

		// The screen is the size of the game's camera resolution (Scenes/Shared.cs), a landscape
		// tablet, so one world unit is one screen pixel.
		public const int ScreenWidth = Shared.ResolutionWidth;
		public const int ScreenHeight = Shared.ResolutionHeight;

		// Where the commands write; Debug.Log goes to the same writer.
		public static TextWriter Out = Console.Out;

		public static int Run(string[] args, TextReader input, TextWriter output)
		{
			string prefs = "playerprefs.json";
			string age = "over";
			string scene = InitScene.Name;
			string script = null;
			string facebook = null;
			string playGames = null;
			for(int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if((a == "--prefs" || a == "--age" || a == "--scene" || a == "--facebook" || a == "--playgames") && i + 1 < args.Length)
				{
					string value = args[++i];
					if(a == "--prefs") prefs = value;
					else if(a == "--age") age = value;
					else if(a == "--facebook") facebook = value;
					else if(a == "--playgames") playGames = value;
					else scene = value;
				}
				else if(!a.StartsWith("--") && script == null)
				{
					script = a;
				}
				else
				{
					output.WriteLine(Usage);
					return 2;
				}
			}
			if((age != "over" && age != "under") || (facebook != null && facebook != "none" && facebook.IndexOf(':') < 1))
			{
				output.WriteLine(Usage);
				return 2;
			}

			TextReader commands = input;
			if(script != null)
			{
				if(!File.Exists(script))
				{
					output.WriteLine("error: no script file " + script);
					return 1;
				}
				commands = new StringReader(File.ReadAllText(script));
			}

			Out = output;
			StandIns.Apply(age == "under", facebook, playGames);
			EngineHost.Out = output;
			EngineHost.PlayerPrefsPath = Path.GetFullPath(prefs);
			EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
			Screen.width = ScreenWidth;
			Screen.height = ScreenHeight;
			Scenes.RegisterAll();
			Assets.RegisterAll();
			EngineHost.LoadScene(scene);

			string line;
			while((line = commands.ReadLine()) != null)
			{
				line = line.Trim();
				if(line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				output.WriteLine("> " + line);
				Commands.Execute(line);
				if(EngineHost.QuitRequested)
				{
					break;
				}
			}
			output.Flush();
			return 0;
		}

		public static float ParseFloat(string s)
		{
			return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}
