using System.Globalization;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for ints.
	/// </summary>
	public static class IntExtension
	{
		/// <summary>
		/// The number with the digit grouping of the culture tag (e.g. "en-US" gives 1,234).
		/// </summary>
		public static string IntToStringCulture(this int value, string culture)
		{
			return value.ToString("N0", CultureInfo.GetCultureInfo(culture));
		}
	}
}
