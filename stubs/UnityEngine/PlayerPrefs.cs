// Stand-in of the Unity engine (not the engine): PlayerPrefs kept in a JSON file under Application.persistentDataPath.
namespace UnityEngine
{
	using System.Collections.Generic;
	using System.IO;
	using System.Text.Json;

	public sealed class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> values;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (PlayerPrefs.values == null)
				{
					PlayerPrefs.values = File.Exists(PlayerPrefs.FilePath)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PlayerPrefs.FilePath))
						: new Dictionary<string, JsonElement>();
				}
				return PlayerPrefs.values;
			}
		}

		/// <summary>Drops what is cached, so the next read comes from the file.</summary>
		internal static void Reload() { PlayerPrefs.values = null; }

		public static void SetInt(string key, int value) { PlayerPrefs.Set(key, value); }

		public static void SetFloat(string key, float value) { PlayerPrefs.Set(key, value); }

		public static void SetString(string key, string value) { PlayerPrefs.Set(key, value); }

		public static int GetInt(string key) { return PlayerPrefs.GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return PlayerPrefs.Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return PlayerPrefs.Values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.Values.Remove(key);
			PlayerPrefs.Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(PlayerPrefs.FilePath, JsonSerializer.Serialize(PlayerPrefs.Values));
		}

		/// <summary>
		/// Each set writes the whole file at once, while Unity keeps changes in memory until Save
		/// or quitting.
		/// </summary>
		private static void Set<T>(string key, T value)
		{
			PlayerPrefs.Values[key] = JsonSerializer.SerializeToElement(value);
			PlayerPrefs.Save();
		}
	}
}
