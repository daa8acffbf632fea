// Stand-in of the Unity engine (not the engine): the log, raised as Application.logMessageReceived (the host writes it to a file).
namespace UnityEngine
{
	using System;

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public sealed class Debug
	{
		/// <summary>
		/// A player's build: the game's debug-build shortcuts (episodes unlocked for free, fast-forward, ...) are off.
		/// The host's development switch or a test's own call makes it a development build.
		/// </summary>
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Debug.Write(LogType.Log, message); }

		public static void LogWarning(object message) { Debug.Write(LogType.Warning, message); }

		public static void LogError(object message) { Debug.Write(LogType.Error, message); }

		public static void LogError(object message, Object context) { Debug.Write(LogType.Error, message); }

		public static void LogException(Exception exception) { Debug.Write(LogType.Exception, exception); }

		private static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string stackTrace = message is Exception e ? e.StackTrace ?? string.Empty : string.Empty;
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
