// The start: plays the part that Unity plays for the game. It sets the data folders, builds the objects of the
// game's first scene (the loader, which loads the main scene), runs frames and reads typed commands on standard
// input, one a line; after each command it prints what changed on screen. Switches: --development makes it a
// development build; --facebook-example starts the Facebook SDK's example scene instead of the game.
namespace Host
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using UnityEngine;
	using UnityEngine.SceneManagement;

	public static class Program
	{
		/// <summary>
		/// The step each frame advances by: a thirtieth of a second.
		/// </summary>
		private const float FrameTime = 1f / 30f;

		public static int Main(string[] args)
		{
			// Switches are taken out first, so the data folder and the server file are the first
			// and second other arguments wherever the switches stand. Except also drops repeated
			// arguments.
			string[] switches = args.Where(a => a.StartsWith("--")).ToArray();
			args = args.Except(switches).ToArray();
			Debug.isDebugBuild = switches.Contains("--development");
			Application.persistentDataPath = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game");
			ChilliConnect.ChilliConnectServer.Open(args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "story-game-server.json"));
			string log = Path.Combine(Application.persistentDataPath, "log.txt");
			// The log is emptied at each start; the handler below only appends to it.
			File.WriteAllText(log, string.Empty);
			Application.logMessageReceived += (condition, stackTrace, type) => File.AppendAllText(log, type + ": " + condition + Environment.NewLine + (type == LogType.Exception ? stackTrace + Environment.NewLine : string.Empty));
			Engine.Reset();
			// Registered before the loader is built, since the loader loads the main scene.
			SceneManager.Builds["Main"] = Scene.Build;
			if (switches.Contains("--facebook-example"))
				Scenes.BuildExample();
			else
				Scenes.BuildLoader();
			// One frame runs before the first look, so the first screen printed comes after a
			// frame.
			Engine.Frame(Program.FrameTime);
			Console.WriteLine("Commands: look, click NAME, type NAME TEXT, hold NAME SECONDS, wait SECONDS, back, pause, resume, quit. The game's log: " + log);
			List<string> screen = Screen.Look();
			Program.Print(screen);
			string line;
			while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
			{
				// At most three words: the command, a name and the rest, which keeps its spaces.
				// So TEXT may hold spaces, and a click name may be two or more words.
				string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				switch (words[0])
				{
					// look, quit and unknown commands continue, which skips the half-second run
					// and the change list below. quit ends the loop at the next check.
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
						if (words.Length < 2 || !Screen.Type(words[1], words.Length > 2 ? words[2] : string.Empty))
							Console.WriteLine("usage: type NAME TEXT (NAME: an input or an IMGUI text field on screen)");
						break;
					case "hold":
						float held;
						if (words.Length < 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out held))
							Console.WriteLine("usage: hold NAME SECONDS");
						else if (!Screen.Hold(words[1], () => Engine.Run(held, Program.FrameTime)))
							Console.WriteLine("nothing to hold by that name");
						break;
					case "back":
						// The back key: Escape, which is also the Cancel button.
						Input.ReleaseKey(KeyCode.Escape);
						Input.ReleaseButton("Cancel");
						break;
					case "pause":
					case "resume":
						Engine.Broadcast("OnApplicationPause", words[0] == "pause");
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
				// Every other command is followed by half a second of frames before the screen is
				// compared.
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

		/// <summary>
		/// The lines are compared as sets, so order and repeats don't count. Indentation counts as
		/// a change, though the printed lines are trimmed.
		/// </summary>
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
