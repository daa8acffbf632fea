using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace elbeRo.ProfanityFilter
{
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

			HashSet<string> list = Words;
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
				if (words == null)
				{
					words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
					TextAsset list = Resources.Load<TextAsset>(WordListName);
					if (list != null)
					{
						foreach (string line in list.text.Split('\n'))
						{
							if (line.Trim().Length > 0)
							{
								words.Add(line.Trim());
							}
						}
					}
					else
					{
						Debug.LogWarning("ProfanityFilter: the word list " + WordListName + " is missing");
					}
				}

				return words;
			}
		}
	}
}
