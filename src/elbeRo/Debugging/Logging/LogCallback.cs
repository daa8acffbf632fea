using System;
using UnityEngine;

namespace elbeRo.Debugging.Logging
{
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
				if (onLogCallback == null)
				{
					Application.logMessageReceived += HandleLogMessage;
				}

				onLogCallback += value;
			}
			remove
			{
				onLogCallback -= value;

				if (onLogCallback == null)
				{
					Application.logMessageReceived -= HandleLogMessage;
				}
			}
		}

		private static void HandleLogMessage(string message, string stackTrace, LogType type)
		{
			onLogCallback?.Invoke(message, stackTrace, type);
		}
	}
}
