using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// Looks texts up by id in the current language, in the localization database the game ships
	/// in Resources. An id the database does not know is returned unchanged, so text that is
	/// already localized or literal passes through.
	/// </summary>
	public static class Localizer
	{
		/// <summary>
		/// The name of the database in Resources.
		/// </summary>
		private const string DatabaseResourceName = "LocalizationDatabase";

		/// <summary>
		/// The message sent to every active object when the language changes.
		/// </summary>
		private const string LocalizeMessage = "OnLocalize";

		private static ILocalizationDatabase database;
		private static string currentLanguage;

		/// <summary>
		/// The languages of the database.
		/// </summary>
		public static string[] Languages
		{
			get
			{
				ILocalizationDatabase db = GetDatabase();
				return db != null ? db.GetAllLanguages() : new string[0];
			}
		}

		/// <summary>
		/// The language texts are looked up in; setting it tells every active object (OnLocalize).
		/// </summary>
		public static string CurrentLanguage
		{
			get
			{
				if (string.IsNullOrEmpty(currentLanguage))
				{
					ILocalizationDatabase db = GetDatabase();
					if (db != null)
					{
						string[] languages = db.GetAllLanguages();
						currentLanguage = !string.IsNullOrEmpty(db.Options.DefaultLanguage) ? db.Options.DefaultLanguage : (languages.Length > 0 ? languages[0] : null);
					}
				}

				return currentLanguage;
			}

			set
			{
				if (currentLanguage == value)
				{
					return;
				}

				currentLanguage = value;

				foreach (Transform transform in Object.FindObjectsOfType<Transform>())
				{
					transform.SendMessage(LocalizeMessage);
				}
			}
		}

		/// <summary>
		/// The text of the id in the current language, or the id itself when there is none.
		/// </summary>
		public static string Get(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return id;
			}

			ILocalizationDatabase db = GetDatabase();
			if (db == null)
			{
				return id;
			}

			string text = db.GetString(id, CurrentLanguage);
			return text ?? id;
		}

		private static ILocalizationDatabase GetDatabase()
		{
			if (database == null)
			{
				LocalizationDatabase loaded = Resources.Load<LocalizationDatabase>(DatabaseResourceName);
				if (loaded != null)
				{
					loaded.Initialize();
					database = loaded;
				}
			}

			return database;
		}
	}
}
