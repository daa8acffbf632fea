using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// The game's table of localized texts: a list of languages and, for each id, one text a
	/// language. The game ships it in Resources.
	/// </summary>
	public class LocalizationDatabase : ScriptableObject, ILocalizationDatabase
	{
		[SerializeField]
		private LocalizationOptions options = new LocalizationOptions();

		[SerializeField]
		private List<string> languages = new List<string>();

		[SerializeField]
		private List<LocalizationEntry> entries = new List<LocalizationEntry>();

		private Dictionary<string, LocalizationEntry> entriesById;

		public bool IsInitialized
		{
			get
			{
				return entriesById != null;
			}
		}

		public LocalizationOptions Options
		{
			get
			{
				return options;
			}
		}

		/// <summary>
		/// Indexes the entries by id; a later entry with the same id wins.
		/// </summary>
		public void Initialize()
		{
			entriesById = new Dictionary<string, LocalizationEntry>();

			for (int i = 0; i < entries.Count; i++)
			{
				entriesById[entries[i].Id] = entries[i];
			}
		}

		public string[] GetAllLanguages()
		{
			return languages.ToArray();
		}

		/// <summary>
		/// The text of the id in the language, or null when the table has none.
		/// </summary>
		public string GetString(string id, string language)
		{
			LocalizationEntry entry = Find(id);
			return entry != null ? entry.GetText(languages.IndexOf(language)) : null;
		}

		/// <summary>
		/// The plural text of the id in the language; the singular text when it has no plural.
		/// </summary>
		public string GetPluralString(string id, string language)
		{
			LocalizationEntry entry = Find(id);
			if (entry == null)
			{
				return null;
			}

			int index = languages.IndexOf(language);
			return entry.GetPlural(index) ?? entry.GetText(index);
		}

		public bool IsNullOrEmpty(string id, string language)
		{
			return string.IsNullOrEmpty(GetString(id, language));
		}

		public string FindFirstId(Predicate<string> predicate)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (predicate(entries[i].Id))
				{
					return entries[i].Id;
				}
			}

			return null;
		}

		public void FindAllIds(IList<string> result, Predicate<string> predicate)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				if (predicate(entries[i].Id))
				{
					result.Add(entries[i].Id);
				}
			}
		}

		private LocalizationEntry Find(string id)
		{
			if (!IsInitialized)
			{
				Initialize();
			}

			LocalizationEntry entry;
			return id != null && entriesById.TryGetValue(id, out entry) ? entry : null;
		}
	}
}
