using System.Globalization;
using UnityEngine;

namespace elbeRo.Extensions
{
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
	
		/// <summary>
		/// A fraction from 0 to 1 as a whole percentage, e.g. 0.5 as "50%".
		/// </summary>
		public static string ToStringPercentage(this float value)
		{
			return Mathf.RoundToInt(value * 100f).ToString(CultureInfo.InvariantCulture) + "%";
		}
	}
}
