// Stand-in of the BaaS SDK's core types (SdkCore), written from the game's calls.
using System.Collections.Generic;
using System.Text.Json;

namespace SdkCore.MiniJSON
{
	/// <summary>
	/// Reads JSON text into plain objects: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string,
	/// long, double, bool or null. System.Text.Json does the parsing.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Returns null for null or malformed text.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					return ToObject(document.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						dictionary[property.Name] = ToObject(property.Value);
					}
					return dictionary;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					return element.TryGetInt64(out whole) ? (object)whole : element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}
