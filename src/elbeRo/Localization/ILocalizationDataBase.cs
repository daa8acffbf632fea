/*
 * A store of localized strings that reports and performs its initialization, lists its languages,
 * returns plain or plural text for an id and language, tests an entry for null or empty, and
 * searches ids by predicate.
 */
using System;
using System.Collections.Generic;


namespace elbeRo.Localization
{
	public interface ILocalizationDatabase
	{
		bool IsInitialized
		{
			get;
		}
		LocalizationOptions Options
		{
			get;
		}
		void Initialize ();
		string[] GetAllLanguages ();
		string GetString (string id, string language);
		string GetPluralString (string id, string language);
		bool IsNullOrEmpty (string id, string language);
		string FindFirstId(Predicate<string> predicate);
		void FindAllIds(IList<string> result, Predicate<string> predicate);
	}
}
