// Stand-in of the ChilliConnect BaaS server: in process, state in memory and in a file, catalog from Catalog.json.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;
using SdkCore;
using SdkCore.MiniJSON;

namespace ChilliConnect
{
	/// <summary>
	/// The server behind the SDK stand-in. It holds the players, the redeemed receipts and the metrics
	/// sessions in memory and serves the catalog read from Catalog.json (copied beside the program).
	/// Once opened on a file, it keeps the players and receipts there too, so every start that opens
	/// the file finds them.
	/// </summary>
	public static class ChilliConnectServer
	{
		private static readonly List<ServerPlayer> players = new List<ServerPlayer>();
		private static readonly HashSet<string> redeemedReceipts = new HashSet<string>();
		private static readonly Dictionary<string, List<MetricsEvent>> metricsSessions = new Dictionary<string, List<MetricsEvent>>();
		private static Dictionary<string, object> catalog;
		private static int itemCount;
		private static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { Converters = { new MultiTypeValueConverter() } };
		private static string file;

		/// <summary>
		/// Keeps the server in the file from now on: the players, receipts and item count are read from
		/// it when it exists (in place of those held), else written to it, and written after each request.
		/// </summary>
		public static void Open(string path)
		{
			file = path;
			if (!File.Exists(file))
			{
				Save();
				return;
			}
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
			{
				JsonElement state = document.RootElement;
				players.Clear();
				players.AddRange(state.GetProperty("Players").Deserialize<List<ServerPlayer>>(fileOptions));
				redeemedReceipts.Clear();
				redeemedReceipts.UnionWith(state.GetProperty("RedeemedReceipts").Deserialize<List<string>>(fileOptions));
				itemCount = state.GetProperty("ItemCount").GetInt32();
			}
		}

		internal static string CatalogVersion
		{
			get { return (string)CatalogData["CatalogVersion"]; }
		}

		internal static int PageSize
		{
			get { return (int)(long)CatalogData["PageSize"]; }
		}

		internal static HashSet<string> RedeemedReceipts
		{
			get { return redeemedReceipts; }
		}

		internal static Dictionary<string, List<MetricsEvent>> MetricsSessions
		{
			get { return metricsSessions; }
		}

		private static Dictionary<string, object> CatalogData
		{
			get
			{
				if (catalog == null)
				{
					catalog = LoadCatalog();
				}
				return catalog;
			}
		}

		internal static ServerPlayer CreatePlayer()
		{
			ServerPlayer player = new ServerPlayer(Guid.NewGuid().ToString(), Guid.NewGuid().ToString("N"));
			players.Add(player);
			Save();
			return player;
		}

		internal static ServerPlayer FindPlayer(Predicate<ServerPlayer> match)
		{
			return players.Find(match);
		}

		internal static string NewItemId()
		{
			itemCount++;
			return "ITEM_" + itemCount;
		}

		/// <summary>
		/// The entries of a catalog section, e.g. "Currencies", or of a custom type when the section is
		/// "CustomTypes". An unknown section or type gives an empty list.
		/// </summary>
		internal static List<Dictionary<string, object>> Entries(string section, string customType = null)
		{
			object value;
			CatalogData.TryGetValue(section, out value);
			if (customType != null)
			{
				Dictionary<string, object> types = value as Dictionary<string, object>;
				value = null;
				if (types != null)
				{
					types.TryGetValue(customType, out value);
				}
			}
			List<Dictionary<string, object>> entries = new List<Dictionary<string, object>>();
			List<object> list = value as List<object>;
			if (list != null)
			{
				foreach (object entry in list)
				{
					entries.Add((Dictionary<string, object>)entry);
				}
			}
			return entries;
		}

		/// <summary>
		/// The entry of a section whose field has the given value, or null.
		/// </summary>
		internal static Dictionary<string, object> Find(string section, string field, string value, string customType = null)
		{
			return Entries(section, customType).Find(entry => Text(entry, field) == value);
		}

		/// <summary>
		/// The value stored under a key of a keyed section such as "StartingInventory", or null.
		/// </summary>
		internal static Dictionary<string, object> Keyed(string section, string key)
		{
			object value;
			Dictionary<string, object> entries = CatalogData.TryGetValue(section, out value) ? value as Dictionary<string, object> : null;
			return entries != null && key != null && entries.TryGetValue(key, out value) ? value as Dictionary<string, object> : null;
		}

		internal static Dictionary<string, object> Currency(string key)
		{
			Dictionary<string, object> currency = Find("Currencies", "Key", key);
			if (currency == null)
			{
				throw new InvalidOperationException("Unknown currency: " + key + ".");
			}
			return currency;
		}

		internal static string Text(Dictionary<string, object> entry, string field)
		{
			object value;
			return entry != null && entry.TryGetValue(field, out value) ? value as string : null;
		}

		internal static int Number(Dictionary<string, object> entry, string field, int fallback)
		{
			object value;
			if (entry != null && entry.TryGetValue(field, out value))
			{
				if (value is long)
				{
					return (int)(long)value;
				}
				if (value is double)
				{
					return (int)(double)value;
				}
			}
			return fallback;
		}

		internal static ReadOnlyCollection<string> Tags(Dictionary<string, object> entry)
		{
			List<string> tags = new List<string>();
			object value;
			if (entry.TryGetValue("Tags", out value))
			{
				foreach (object tag in (List<object>)value)
				{
					tags.Add((string)tag);
				}
			}
			return tags.AsReadOnly();
		}

		/// <summary>
		/// The field of an entry as an SDK value, or null when it is absent.
		/// </summary>
		internal static MultiTypeValue Value(Dictionary<string, object> entry, string field)
		{
			object value;
			return entry != null && entry.TryGetValue(field, out value) ? ToValue(value) : null;
		}

		internal static MultiTypeValue ToValue(object value)
		{
			if (value is Dictionary<string, object>)
			{
				Dictionary<string, MultiTypeValue> dictionary = new Dictionary<string, MultiTypeValue>();
				foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)value)
				{
					dictionary[pair.Key] = ToValue(pair.Value);
				}
				return new MultiTypeValue(new MultiTypeDictionary(dictionary));
			}
			if (value is List<object>)
			{
				List<MultiTypeValue> list = ((List<object>)value).ConvertAll(ToValue);
				return new MultiTypeValue(new MultiTypeList(list));
			}
			if (value is bool)
			{
				return (bool)value;
			}
			if (value is long)
			{
				return (long)value;
			}
			if (value is double)
			{
				return (double)value;
			}
			return value as string;
		}

		/// <summary>
		/// One page (from 1) of a list, PageSize items long.
		/// </summary>
		internal static ReadOnlyCollection<T> TakePage<T>(List<T> items, int page)
		{
			int start = Math.Max(page - 1, 0) * PageSize;
			return items.GetRange(Math.Min(start, items.Count), Math.Max(Math.Min(PageSize, items.Count - start), 0)).AsReadOnly();
		}

		/// <summary>
		/// Runs server work and answers its result or, when the work throws InvalidOperationException,
		/// its message. What the server holds is saved before the answer. The answers run outside the
		/// guard, so the game's own exceptions pass through.
		/// </summary>
		internal static void Run<T>(Func<T> work, Action<T> answer, Action<string> fail)
		{
			T result = default(T);
			string error = null;
			try
			{
				result = work();
			}
			catch (InvalidOperationException exception)
			{
				error = exception.Message;
			}
			Save();
			if (error == null)
			{
				answer(result);
			}
			else
			{
				fail(error);
			}
		}

		/// <summary>
		/// Writes the players, receipts and item count to the server's file, when it has one.
		/// </summary>
		private static void Save()
		{
			if (file != null)
			{
				File.WriteAllText(file, JsonSerializer.Serialize(new { Players = players, RedeemedReceipts = redeemedReceipts, ItemCount = itemCount }, fileOptions));
			}
		}

		private static Dictionary<string, object> LoadCatalog()
		{
			string programUrl = new Uri(AppContext.BaseDirectory).AbsoluteUri.TrimEnd('/');
			string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ChilliConnect", "Catalog.json"));
			return (Dictionary<string, object>)Json.Deserialize(json.Replace("{ProgramFolder}", programUrl));
		}
	}
}
