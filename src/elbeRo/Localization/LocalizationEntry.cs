using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// The texts of one id, one a language in the order of the database's languages.
	/// </summary>
	[Serializable]
	public class LocalizationEntry
	{
		[SerializeField]
		private string id;

		[SerializeField]
		private List<string> texts = new List<string>();

		[SerializeField]
		private List<string> plurals = new List<string>();

		public string Id
		{
			get
			{
				return id;
			}
		}

		/// <summary>
		/// The text at the language index, or null when the entry has none.
		/// </summary>
		public string GetText(int languageIndex)
		{
			return Get(texts, languageIndex);
		}

		/// <summary>
		/// The plural text at the language index, or null when the entry has none.
		/// </summary>
		public string GetPlural(int languageIndex)
		{
			return Get(plurals, languageIndex);
		}

		private static string Get(List<string> list, int index)
		{
			return list != null && index >= 0 && index < list.Count ? list[index] : null;
		}
	}
}
