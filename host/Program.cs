// The start: plays the part that Unity plays for the game. It sets the data folders, builds the objects of the
// game's first scene, runs frames and reads typed commands on standard input, one a line.
namespace Host
{
	using System;
	using System.Globalization;
	using System.IO;
	using UnityEngine;

	public static class Program
	{
		private const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game");
			Engine.Reset();
			Engine.Frame(Program.FrameTime);
			Console.WriteLine("Ready. Commands: wait SECONDS, quit");
			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				switch (words[0])
				{
					case "quit":
						Application.Quit();
						break;
					case "wait":
						float seconds;
						if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						{
							Console.WriteLine("usage: wait SECONDS");
							break;
						}
						Engine.Run(seconds, Program.FrameTime);
						Console.WriteLine("time " + Time.time.ToString("F1", CultureInfo.InvariantCulture));
						break;
					default:
						Console.WriteLine("unknown command: " + words[0]);
						break;
				}
				Engine.Frame(Program.FrameTime);
			}
			return 0;
		}
	}
}
