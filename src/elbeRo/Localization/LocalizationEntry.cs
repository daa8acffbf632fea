namespace elbeRo.Localization
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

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
				return this.id;
			}
		}

		/// <summary>
		/// The text at the language index, or null when the entry has none.
		/// </summary>
		public string GetText(int languageIndex)
		{
			return LocalizationEntry.Get(this.texts, languageIndex);
		}

		/// <summary>
		/// The plural text at the language index, or null when the entry has none.
		/// </summary>
		public string GetPlural(int languageIndex)
		{
			return LocalizationEntry.Get(this.plurals, languageIndex);
		}

		private static string Get(List<string> list, int index)
		{
			return list != null && index >= 0 && index < list.Count ? list[index] : null;
		}
	}
}
