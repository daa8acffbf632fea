namespace elbeRo.Extensions
{
	using elbeRo.Localization;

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
	}
}
