namespace elbeRo.Debugging.Logging
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Hands every message of the engine's log to the listeners of OnLogCallback.
	/// </summary>
	public static class LogCallback
	{
		private static Action<string, string, LogType> onLogCallback;

		/// <summary>
		/// Raised for each logged message with its stack trace and type.
		/// </summary>
		public static event Action<string, string, LogType> OnLogCallback
		{
			add
			{
				if (LogCallback.onLogCallback == null)
				{
					Application.logMessageReceived += LogCallback.HandleLogMessage;
				}

				LogCallback.onLogCallback += value;
			}
			remove
			{
				LogCallback.onLogCallback -= value;

				if (LogCallback.onLogCallback == null)
				{
					Application.logMessageReceived -= LogCallback.HandleLogMessage;
				}
			}
		}

		private static void HandleLogMessage(string message, string stackTrace, LogType type)
		{
			LogCallback.onLogCallback?.Invoke(message, stackTrace, type);
		}
	}
}
