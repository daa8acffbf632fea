namespace elbeRo.Extensions
{
	using System.Globalization;

	/// <summary>
	/// Extension methods for floats.
	/// </summary>
	public static class FloatExtension
	{
		/// <summary>
		/// The number with the given count of decimals, formatted for the culture tag (e.g. "en-US").
		/// </summary>
		public static string ToStringCulture(this float value, int digits, string culture)
		{
			return value.ToString("N" + digits, CultureInfo.GetCultureInfo(culture));
		}
	}
}
