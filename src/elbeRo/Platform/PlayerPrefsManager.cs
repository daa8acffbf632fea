namespace elbeRo.Platform
{
	using System;
	using System.Text;
	using elbeRo.Serialization;
	using UnityEngine;

	/// <summary>
	/// Typed access to PlayerPrefs. Objects are kept as the text of CustomSerializer; a string can be
	/// kept scrambled with a secret, and is then only read back with the same secret.
	/// </summary>
	public static class PlayerPrefsManager
	{
		public static string GetString(string key, string defaultValue, string secret = null)
		{
			if (!PlayerPrefs.HasKey(key))
			{
				return defaultValue;
			}

			string value = PlayerPrefs.GetString(key, defaultValue);
			return secret == null ? value : Encoding.UTF8.GetString(PlayerPrefsManager.Scramble(Convert.FromBase64String(value), secret));
		}

		public static void SetString(string key, string value, string secret = null)
		{
			if (secret != null)
			{
				value = Convert.ToBase64String(PlayerPrefsManager.Scramble(Encoding.UTF8.GetBytes(value ?? string.Empty), secret));
			}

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

		/// <summary>
		/// The bytes combined with the secret's bytes; applying it twice gives them back.
		/// </summary>
		private static byte[] Scramble(byte[] bytes, string secret)
		{
			byte[] key = Encoding.UTF8.GetBytes(secret);

			for (int i = 0; key.Length > 0 && i < bytes.Length; i++)
			{
				bytes[i] ^= key[i % key.Length];
			}

			return bytes;
		}
	}
}
