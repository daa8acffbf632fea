// Stand-in of the Unity engine (not the engine): the application's facts; the host and the tests set its folders.
namespace UnityEngine
{
	using System.Collections.Generic;

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public sealed class Application
	{
		private static string persistentPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data");

		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		/// <summary>Where PlayerPrefs and the game's saved files live; the host and each test set a folder of their own.</summary>
		public static string persistentDataPath
		{
			get { return Application.persistentPath; }
			set
			{
				Application.persistentPath = value;
				System.IO.Directory.CreateDirectory(value);
				PlayerPrefs.Reload();
			}
		}

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The device is an Android phone unless a test says otherwise.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }

		public static bool isMobilePlatform { get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; } }

		public static int targetFrameRate { get; set; } = -1;

		public static string identifier { get; set; } = "com.example.storygame";

		public static string version { get; set; } = "1.0.0";

		/// <summary>The URLs the game asked to open, newest last (nothing is opened; the log tells of each).</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		public static void OpenURL(string url)
		{
			Application.OpenedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void CaptureScreenshot(string filename) { System.IO.File.WriteAllBytes(System.IO.Path.Combine(Application.persistentPath, filename), new byte[0]); }

		public static void Quit() { Engine.Broadcast("OnApplicationQuit"); Application.QuitRequested = true; }

		/// <summary>True once the game has asked to quit.</summary>
		public static bool QuitRequested { get; set; }

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			Application.logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}
}
