using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Platform.Tracking
{
	/// <summary>
	/// Google Analytics tracking: one session at a time, with screen views, exceptions and item hits.
	/// There is no network here, so each hit is written to the log: its type ("screenview", "exception",
	/// "item", "session") and its parameters.
	/// </summary>
	public static class GoogleAnalytics
	{
		public static bool IsSessionStarted { get; private set; }

		/// <summary>The tracking id of the session.</summary>
		public static string TrackingId { get; private set; }

		public static void SessionStart(string trackingId)
		{
			TrackingId = trackingId;
			IsSessionStarted = true;
			AddHit("session", "sc", "start");
		}

		public static void SessionEnd()
		{
			AddHit("session", "sc", "end");
			IsSessionStarted = false;
		}

		public static void LogScreenView(string screenName)
		{
			AddHit("screenview", "cd", screenName);
		}

		public static void LogException(string description, bool isFatal)
		{
			AddHit("exception", "exd", description, "exf", isFatal ? "1" : "0");
		}

		public static void LogItemHit(string sku, string name, float price, string transactionId, string currencyCode)
		{
			AddHit("item", "ti", transactionId, "in", name, "ip", price.ToString(System.Globalization.CultureInfo.InvariantCulture), "ic", sku, "cu", currencyCode);
		}

		private static void AddHit(string type, params string[] keysAndValues)
		{
			var parameters = new List<string> { "tid=" + TrackingId };
			for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
			{
				parameters.Add(keysAndValues[i] + "=" + keysAndValues[i + 1]);
			}
			Debug.Log("GoogleAnalytics: " + type + " " + string.Join(" ", parameters.ToArray()));
		}
	}
}
