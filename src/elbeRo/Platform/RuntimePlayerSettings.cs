using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Platform
{
	/// <summary>
	/// Settings the build ships as the Resources asset "RuntimePlayerSettings" (service keys and
	/// tokens); a key that is not there gives the default.
	/// </summary>
	public class RuntimePlayerSettings : ScriptableObject
	{
		private static RuntimePlayerSettings instance;

		[SerializeField]
		private List<Entry> settings = new List<Entry>();

		/// <summary>
		/// The value of the key, or the default when the settings do not hold it.
		/// </summary>
		public static string Get(string key, string defaultValue)
		{
			if (!instance)
			{
				instance = Resources.Load<RuntimePlayerSettings>("RuntimePlayerSettings");
			}

			if (instance)
			{
				Entry entry = instance.settings.Find(e => e.key == key);

				if (entry != null)
				{
					return entry.value;
				}
			}

			return defaultValue;
		}

		/// <summary>
		/// One key and its value.
		/// </summary>
		[Serializable]
		public class Entry
		{
			public string key;
			public string value;
		}
	}
}
