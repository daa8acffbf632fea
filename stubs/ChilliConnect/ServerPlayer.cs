// Stand-in of the ChilliConnect BaaS server: one player's account, balances, inventory and cloud data.
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// A player as the server stand-in keeps it. Balance and inventory changes check what the player
	/// holds and throw InvalidOperationException with the reason when they cannot be made. The
	/// server's file holds its properties.
	/// </summary>
	internal sealed class ServerPlayer
	{
		public ServerPlayer(string id, string secret)
		{
			this.Id = id;
			this.Secret = secret;
			this.Devices = new List<string>();
			this.Balances = new Dictionary<string, int>();
			this.RegenerationStarts = new Dictionary<string, DateTime>();
			this.Inventory = new List<PlayerInventoryItem>();
			this.Data = new Dictionary<string, MultiTypeValue>();
			this.Attachments = new Dictionary<string, string>();
			this.PushTokens = new Dictionary<string, string>();
			this.RedeemedCodes = new List<string>();
		}

		public string Id { get; private set; }
		public string Secret { get; private set; }
		public string UserName { get; set; }
		public string DisplayName { get; set; }
		public string Email { get; set; }
		public string Password { get; set; }
		public string FacebookId { get; set; }
		public bool HasStartingInventory { get; set; }

		/// <summary>Linked devices as "platform/device id".</summary>
		[JsonInclude]
		public List<string> Devices { get; private set; }

		/// <summary>When the current regeneration period of each regenerating currency began.</summary>
		[JsonInclude]
		public Dictionary<string, DateTime> RegenerationStarts { get; private set; }

		[JsonInclude]
		public List<PlayerInventoryItem> Inventory { get; private set; }
		[JsonInclude]
		public Dictionary<string, MultiTypeValue> Data { get; private set; }
		[JsonInclude]
		public Dictionary<string, string> Attachments { get; private set; }

		/// <summary>Push token by service.</summary>
		[JsonInclude]
		public Dictionary<string, string> PushTokens { get; private set; }

		[JsonInclude]
		public List<string> RedeemedCodes { get; private set; }

		[JsonInclude]
		private Dictionary<string, int> Balances { get; set; }

		public int GetBalance(string currencyKey)
		{
			ChilliConnectServer.Currency(currencyKey);
			int balance;
			return this.Balances.TryGetValue(currencyKey, out balance) ? balance : 0;
		}

		/// <summary>
		/// Sets a balance. When a regenerating currency drops below its regeneration cap, its
		/// regeneration period starts now.
		/// </summary>
		public void SetBalance(string currencyKey, int balance)
		{
			if (balance < 0)
			{
				throw new InvalidOperationException("A balance cannot be negative: " + currencyKey + " " + balance + ".");
			}
			int oldBalance = this.GetBalance(currencyKey);
			int cap = ChilliConnectServer.Number(this.Regeneration(currencyKey), "MaxRegeneration", 0);
			if (oldBalance >= cap && balance < cap)
			{
				this.RegenerationStarts[currencyKey] = DateTime.UtcNow;
			}
			this.Balances[currencyKey] = balance;
		}

		public void AddBalance(string currencyKey, int amount)
		{
			if (amount < 0)
			{
				throw new InvalidOperationException("An amount cannot be negative: " + currencyKey + " " + amount + ".");
			}
			this.SetBalance(currencyKey, this.GetBalance(currencyKey) + amount);
		}

		public void RemoveBalance(string currencyKey, int amount)
		{
			this.CheckBalance(currencyKey, amount);
			this.SetBalance(currencyKey, this.GetBalance(currencyKey) - amount);
		}

		/// <summary>
		/// The custom data of a currency, which holds its regeneration settings, or null.
		/// </summary>
		public Dictionary<string, object> Regeneration(string currencyKey)
		{
			object customData;
			return ChilliConnectServer.Currency(currencyKey).TryGetValue("CustomData", out customData) ? customData as Dictionary<string, object> : null;
		}

		public PlayerInventoryItem AddItem(string itemKey, MultiTypeValue instanceData)
		{
			Dictionary<string, object> definition = ChilliConnectServer.Find("InventoryItems", "Key", itemKey);
			if (definition == null)
			{
				throw new InvalidOperationException("Unknown inventory item: " + itemKey + ".");
			}
			PlayerInventoryItem item = new PlayerInventoryItem(ChilliConnectServer.NewItemId(), itemKey, ChilliConnectServer.Text(definition, "Name"), instanceData);
			this.Inventory.Add(item);
			return item;
		}

		/// <summary>
		/// The item of the given key whose instance data has the given InstanceKey, or null.
		/// </summary>
		public PlayerInventoryItem FindItem(string itemKey, string instanceKey)
		{
			return this.Inventory.Find(item => item.Key == itemKey
				&& item.InstanceData != null && item.InstanceData.IsDictionary()
				&& item.InstanceData.AsDictionary().ContainsKey("InstanceKey")
				&& item.InstanceData.AsDictionary()["InstanceKey"].IsString()
				&& item.InstanceData.AsDictionary().GetString("InstanceKey") == instanceKey);
		}

		public PlayerInventoryItem GetItem(string itemId, string itemKey)
		{
			PlayerInventoryItem item = this.Inventory.Find(x => x.ItemId == itemId && x.Key == itemKey);
			if (item == null)
			{
				throw new InvalidOperationException("The player has no " + itemKey + " with id " + itemId + ".");
			}
			return item;
		}

		/// <summary>
		/// Replaces an item with a copy whose instance data has the field set to the value.
		/// </summary>
		public void SetInstanceData(PlayerInventoryItem item, string field, MultiTypeValue value)
		{
			Dictionary<string, MultiTypeValue> data = new Dictionary<string, MultiTypeValue>();
			foreach (KeyValuePair<string, MultiTypeValue> pair in item.InstanceData.AsDictionary())
			{
				data[pair.Key] = pair.Value;
			}
			data[field] = value;
			this.Inventory[this.Inventory.IndexOf(item)] = new PlayerInventoryItem(item.ItemId, item.Key, item.Name, new MultiTypeValue(new MultiTypeDictionary(data)));
		}

		/// <summary>
		/// Takes amounts of currencies after checking that all of them are held.
		/// </summary>
		public void Pay(Dictionary<string, int> costs)
		{
			foreach (KeyValuePair<string, int> cost in costs)
			{
				this.CheckBalance(cost.Key, cost.Value);
			}
			foreach (KeyValuePair<string, int> cost in costs)
			{
				this.RemoveBalance(cost.Key, cost.Value);
			}
		}

		/// <summary>
		/// Gives the currencies and items of an exchange ({"Currencies": [{"Key", "Amount"}], "Items":
		/// [{"Key", "Amount", "InstanceData"}]}). An item's instance data is its entry's, else its
		/// definition's custom data. Returns the items given.
		/// </summary>
		public List<PurchaseInventoryExchange> Grant(Dictionary<string, object> rewards)
		{
			foreach (KeyValuePair<string, int> currency in Currencies(rewards))
			{
				this.AddBalance(currency.Key, currency.Value);
			}
			List<PurchaseInventoryExchange> given = new List<PurchaseInventoryExchange>();
			foreach (Dictionary<string, object> reward in Amounts(rewards, "Items"))
			{
				string key = ChilliConnectServer.Text(reward, "Key");
				MultiTypeValue instanceData = ChilliConnectServer.Value(reward, "InstanceData")
					?? ChilliConnectServer.Value(ChilliConnectServer.Find("InventoryItems", "Key", key), "CustomData");
				for (int i = 0; i < ChilliConnectServer.Number(reward, "Amount", 1); i++)
				{
					this.AddItem(key, instanceData);
				}
				given.Add(new PurchaseInventoryExchange(key));
			}
			return given;
		}

		/// <summary>
		/// The currency amounts of an exchange by currency key.
		/// </summary>
		public static Dictionary<string, int> Currencies(Dictionary<string, object> exchange)
		{
			Dictionary<string, int> amounts = new Dictionary<string, int>();
			foreach (Dictionary<string, object> currency in Amounts(exchange, "Currencies"))
			{
				amounts[ChilliConnectServer.Text(currency, "Key")] = ChilliConnectServer.Number(currency, "Amount", 0);
			}
			return amounts;
		}

		private void CheckBalance(string currencyKey, int amount)
		{
			if (amount < 0)
			{
				throw new InvalidOperationException("An amount cannot be negative: " + currencyKey + " " + amount + ".");
			}
			if (this.GetBalance(currencyKey) < amount)
			{
				throw new InvalidOperationException("Not enough " + currencyKey + ": " + amount + " needed, " + this.GetBalance(currencyKey) + " held.");
			}
		}

		private static List<Dictionary<string, object>> Amounts(Dictionary<string, object> exchange, string field)
		{
			List<Dictionary<string, object>> amounts = new List<Dictionary<string, object>>();
			object list;
			if (exchange != null && exchange.TryGetValue(field, out list))
			{
				foreach (object amount in (List<object>)list)
				{
					amounts.Add((Dictionary<string, object>)amount);
				}
			}
			return amounts;
		}
	}
}
