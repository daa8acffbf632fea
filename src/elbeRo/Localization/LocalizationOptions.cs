using System;
using UnityEngine;

namespace elbeRo.Localization
{
	/// <summary>
	/// Settings of a localization database.
	/// </summary>
	[Serializable]
	public class LocalizationOptions
	{
		[SerializeField]
		private string defaultLanguage;

		/// <summary>
		/// The language the game starts in; empty means the first language of the database.
		/// </summary>
		public string DefaultLanguage
		{
			get
			{
				return defaultLanguage;
			}
		}
	}
}
