using System;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for time spans.
	/// </summary>
	public static class TimeSpanExtension
	{
		/// <summary>
		/// The two largest units of the span, each number in the given format: "1d 4h", "2h 5m" or "3m 20s".
		/// </summary>
		public static string ToDynamicTimeString(this TimeSpan span, string format)
		{
			if (span.Days > 0)
			{
				return span.Days.ToString(format) + "d " + span.Hours.ToString(format) + "h";
			}

			if (span.Hours > 0)
			{
				return span.Hours.ToString(format) + "h " + span.Minutes.ToString(format) + "m";
			}

			return System.Math.Max(0, span.Minutes).ToString(format) + "m " + System.Math.Max(0, span.Seconds).ToString(format) + "s";
		}
	}
}
