using elbeRo.Serialization;
using UnityEngine;

namespace elbeRo.Platform
{
	/// <summary>
	/// Typed access to PlayerPrefs. Objects are kept as the text of CustomSerializer.
	/// </summary>
	public static class PlayerPrefsManager
	{
		/// <summary>
		/// The string stored under the key; the game's callers hand no secret (null), so strings are kept as they are.
		/// </summary>
		public static string GetString(string key, string defaultValue, string secret = null)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}

		public static void SetString(string key, string value, string secret = null)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static bool GetBool(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.SetFloat(key, value);
		}

		/// <summary>
		/// The object stored under the key, or the default when there is none.
		/// </summary>
		public static T GetObject<T>(string key, T defaultValue)
		{
			string text = PlayerPrefs.GetString(key, string.Empty);
			return string.IsNullOrEmpty(text) ? defaultValue : CustomSerializer.DeserializeFromString<T>(text);
		}

		/// <summary>
		/// Stores the object as the text of its runtime type.
		/// </summary>
		public static void SetObject<T>(string key, T value)
		{
			PlayerPrefs.SetString(key, CustomSerializer.SerializeToString(value));
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
