// The start: plays the part that Unity plays for the game. It sets the data folders, builds the objects of the
// game's first scene, runs frames and reads typed commands on standard input, one a line; after each command it
// prints what changed on screen.
namespace Host
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using UnityEngine;

	public static class Program
	{
		private const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game");
			ChilliConnect.ChilliConnectServer.Open(args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game-server.json"));
			string log = Path.Combine(Application.persistentDataPath, "log.txt");
			File.WriteAllText(log, string.Empty);
			Application.logMessageReceived += (condition, stackTrace, type) => File.AppendAllText(log, type + ": " + condition + Environment.NewLine + (type == LogType.Exception ? stackTrace + Environment.NewLine : string.Empty));
			Engine.Reset();
			Scene.Build();
			Engine.Frame(Program.FrameTime);
			Console.WriteLine("Commands: look, click NAME, type NAME TEXT, wait SECONDS, quit. The game's log: " + log);
			List<string> screen = Screen.Look();
			Program.Print(screen);
			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				switch (words[0])
				{
					case "look":
						Program.Print(screen = Screen.Look());
						continue;
					case "quit":
						Application.Quit();
						continue;
					case "click":
						if (words.Length < 2 || !Screen.Click(string.Join(" ", words.Skip(1))))
							Console.WriteLine("nothing to click by that name");
						break;
					case "type":
						if (words.Length < 3 || !Screen.Type(words[1], words[2]))
							Console.WriteLine("usage: type NAME TEXT (NAME: an input on screen)");
						break;
					case "wait":
						float seconds;
						if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
							Console.WriteLine("usage: wait SECONDS");
						else
							Engine.Run(seconds, Program.FrameTime);
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						continue;
				}
				Engine.Run(0.5f, Program.FrameTime);
				List<string> now = Screen.Look();
				Program.PrintChanges(screen, now);
				screen = now;
			}
			return 0;
		}

		private static void Print(IEnumerable<string> lines)
		{
			foreach (string line in lines)
				Console.WriteLine(line);
		}

		private static void PrintChanges(List<string> before, List<string> after)
		{
			List<string> gone = before.Except(after).ToList();
			List<string> come = after.Except(before).ToList();
			if (gone.Count == 0 && come.Count == 0)
				Console.WriteLine("(no change on screen)");
			foreach (string line in gone)
				Console.WriteLine("- " + line.Trim());
			foreach (string line in come)
				Console.WriteLine("+ " + line.Trim());
		}
	}
}
