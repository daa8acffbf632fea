namespace elbeRo.ProfanityFilter
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using UnityEngine;

	/// <summary>
	/// Tells whether a text holds a word of the word list the game ships (ProfanityFilter.txt in
	/// Resources, one word a line). Words match whole and regardless of case.
	/// </summary>
	public static class ProfanityFilter
	{
		private const string WordListName = "ProfanityFilter";

		private static HashSet<string> words;

		/// <summary>
		/// True when a word of the text is on the list.
		/// </summary>
		public static bool ContainsProfanity(this string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}

			HashSet<string> list = ProfanityFilter.Words;
			foreach (Match word in Regex.Matches(text, @"\w+"))
			{
				if (list.Contains(word.Value))
				{
					return true;
				}
			}

			return false;
		}

		private static HashSet<string> Words
		{
			get
			{
				if (ProfanityFilter.words == null)
				{
					ProfanityFilter.words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
					TextAsset list = Resources.Load<TextAsset>(ProfanityFilter.WordListName);
					if (list != null)
					{
						foreach (string line in list.text.Split('\n'))
						{
							if (line.Trim().Length > 0)
							{
								ProfanityFilter.words.Add(line.Trim());
							}
						}
					}
					else
					{
						Debug.LogWarning("ProfanityFilter: the word list " + ProfanityFilter.WordListName + " is missing");
					}
				}

				return ProfanityFilter.words;
			}
		}
	}
}
