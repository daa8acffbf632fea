using System.Globalization;
using System.Text.RegularExpressions;
using elbeRo.Localization;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for strings.
	/// </summary>
	public static class StringExtension
	{
		/// <summary>
		/// The text with every occurrence of the token replaced by the value (a null value by nothing).
		/// </summary>
		public static string Substitute(this string text, string token, string value)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(token))
			{
				return text;
			}

			return text.Replace(token, value ?? string.Empty);
		}

		/// <summary>
		/// The localized text of the id (see Localizer.Get).
		/// </summary>
		public static string GetLocalized(this string id)
		{
			return Localizer.Get(id);
		}
	
		/// <summary>
		/// The text with the first letter of each word in upper case and the rest in lower case.
		/// </summary>
		public static string ToTitleCase(this string text)
		{
			return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
		}

		/// <summary>
		/// True when the text has the form name@domain.tld.
		/// </summary>
		public static bool IsEmailAddress(this string text)
		{
			return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}
	}
}
