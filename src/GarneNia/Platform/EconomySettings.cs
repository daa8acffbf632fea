/*
 * Keeps one process-wide cache of economy catalogue data in keyed dictionaries: metadata,
 * currencies, real-money and virtual purchases, inventory definitions and the player's owned
 * items. The cache is persisted as a binary file under the persistent data path. The Instance
 * accessor loads that file lazily and falls back to an empty object, and ResetInstance makes the
 * next access reload it. Each Set method clears its dictionary and rebuilds it from definitions,
 * and each Add method merges without replacing; both write the whole object back to disk
 * afterwards, while the Clear methods alone do not save. Refresh clears Version and sends a
 * cloud-sync request, with an optional progress dialog.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.Data;
using GarneNia.Platform.IAP;
using GarneNia.Player;
using GarneNia.UI.Dialogs;
using UnityEngine;

namespace GarneNia.Platform
{
	/// <summary>
	/// BinaryFormatter needs this attribute, and every stored value type must be serializable too.
	/// Changing the field layout can make an existing Economy.gd fail to deserialize, in which case
	/// Instance starts from an empty object.
	/// </summary>
	[Serializable]
	public class EconomySettings
	{
		public const string DEACTIVATED_TAG = "DEACTIVATED";
		public const string EconomyRelativePath = "Economy.gd";

		private static EconomySettings instance;

		/// <summary>
		/// Private, so Instance is the only way to obtain one. Every dictionary starts empty rather
		/// than null, so lookups on a fresh object return null instead of throwing.
		/// </summary>
		private EconomySettings ()
		{
			Version = string.Empty;

			Metadata = new Dictionary<string, Metadata>();
			Currencies = new Dictionary<string, Data.Currency>();
			RealMoneyPurchases = new Dictionary<string, RealMoneyPurchase>();
			VirtualPurchases = new Dictionary<string, VirtualPurchase>();
			InventoryItems = new Dictionary<string, InventoryItem>();
			PlayerInventoryItems = new Dictionary<string, Data.PlayerInventoryItem>();
		}

		public static EconomySettings Instance
		{
			get
			{
				// A null instance means nothing is cached yet or ResetInstance was called. Load
				// sets it only when the file exists and deserializes; otherwise a blank object is
				// created, and it is not written to disk until some Save runs.
				if(instance == null)
				{
					EconomySettings.Load();

					if(instance == null)
						instance = new EconomySettings();
				}

				return instance;
			}
		}
		public static string EconomyFilePath
		{
			get { return Path.Combine(Application.persistentDataPath, EconomyRelativePath); }
		}

		private Dictionary<string, Metadata> Metadata { get; set; }
		private Dictionary<string, Data.Currency> Currencies { get; set; }
		private Dictionary<string, RealMoneyPurchase> RealMoneyPurchases { get; set; }
		private Dictionary<string, VirtualPurchase> VirtualPurchases { get; set; }
		private Dictionary<string, InventoryItem> InventoryItems { get; set; }
		private Dictionary<string, Data.PlayerInventoryItem> PlayerInventoryItems { get; set; }

		public string Version { get; set; }

		public static void ResetInstance()
		{
			instance = null;
		}

		public static void Refresh(Action<IRequest> onComplete = null, bool quiet = false)
		{
			if(!quiet)
				ProgressDialog.Instance.Show();

			// Reading Instance here also triggers the lazy file load if nothing is cached yet.
			Instance.Version = string.Empty;
			RequestManager.SendRequest(
				new SynchronizeCloudDataRequest(LocalPlayer.Instance, loadThumbnails: true),
				r => {
					if (!quiet)
						ProgressDialog.Instance.Hide();

					if (onComplete != null)
						onComplete(r);
				});
		}

		/// <summary>
		/// Writes the shared instance and truncates any existing file through FileMode.Create.
		/// Every Set and Add method calls this, so each batch costs one full rewrite of the file.
		/// </summary>
		public void Save()
		{
			var formatter = new BinaryFormatter();
			using (var stream = File.Open(EconomyFilePath, FileMode.Create))
			{
				formatter.Serialize(stream, instance);
				stream.Close();
			}
		}

		private static void Load()
		{
			if (!File.Exists(EconomyFilePath))
				return;

			var formatter = new BinaryFormatter();
			using (var stream = File.Open(EconomyFilePath, FileMode.Open))
			{
				try
				{
					// Replaces the cached instance only if deserialization succeeds. Any exception
					// here or in the steps below is swallowed; when Deserialize itself throws,
					// instance stays null and Instance builds an empty object.
					instance = (EconomySettings)formatter.Deserialize(stream);

					if(Application.isPlaying && !IAPManager.Instance.IsInitialized())
						IAPManager.Instance.Initialize();

					// Runs only after instance is assigned, because GetAllMetadata reads from it.
					foreach(var storyMetadata in instance.GetAllMetadata<StoryMetadata>())
						storyMetadata.RefreshEpisodeReferences();
				}
				catch( Exception )
				{
					// Pickling error?! - obsolete file version
				}
				finally
				{
					stream.Close();
				}
			}
		}

		public void ClearMetadata()
		{
			Metadata.Clear();
		}

		/// <summary>
		/// Merges rather than replaces: an entry whose key already exists keeps the old object, and
		/// definitions the factory turns into null are skipped. The other two overloads follow the
		/// same rule.
		/// </summary>
		public void AddMetadata(ReadOnlyCollection<MetadataDefinition> metadataDefinitions)
		{
			foreach(var def in metadataDefinitions)
			{
				var metadata = MetadataFactory.Create(def);
				if (metadata != null && !Metadata.ContainsKey(metadata.Key))
					Metadata.Add(metadata.Key, metadata);
			}

			Save();
		}

		public void AddMetadata(ReadOnlyCollection<CustomDefinition> customTypeDefinition)
		{
			foreach(var def in customTypeDefinition)
			{
				var metadata = MetadataFactory.Create(def);
				if (metadata != null && !Metadata.ContainsKey(metadata.Key))
					Metadata.Add(metadata.Key, metadata);
			}
			
			Save();
		}

		public void AddMetadata(ReadOnlyCollection<GarneNia.Platform.Data.Metadata> metadata)
		{
			foreach(var def in metadata)
			{
				if (def != null && !Metadata.ContainsKey(def.Key))
					Metadata.Add(def.Key, def);
			}
			
			Save();
		}
		
		public T GetMetadata<T>() where T:Data.Metadata
		{
			// Returns whichever matching entry enumeration reaches first. With no match,
			// FirstOrDefault yields a default pair whose Value is null, so the result is null
			// rather than an exception.
			return Metadata.FirstOrDefault(x => x.Value is T).Value as T;
		}

		public T GetMetadata<T>(string itemKey) where T : Data.Metadata
		{
			Data.Metadata metadata = null;
			Metadata.TryGetValue(itemKey, out metadata);
			// Null both when the key is absent and when the stored entry is not a T.
			return metadata as T;
		}

		public T FindMetadata<T>(Predicate<T> predicate) where T:Data.Metadata
		{
			return Metadata.FirstOrDefault(x => x.Value is T && predicate(x.Value as T)).Value as T;
		}

		public IEnumerable<T> GetAllMetadata<T>() where T : Data.Metadata
		{
			// Deferred query that reads the dictionary each time it is enumerated. It therefore
			// sees later changes, and it must not be enumerated while the dictionary is being
			// modified.
			return Metadata.Where(x => x.Value is T).Select(x => x.Value as T);
		}

		public void ClearCurrencies()
		{
			Currencies.Clear();
		}
	
		public void SetCurrencies(ReadOnlyCollection<CurrencyDefinition> currencyDefinitions)
		{
			ClearCurrencies();

			foreach(var def in currencyDefinitions)
			{
				// Only definitions tagged with the local Gems or Tickets name are kept, and each
				// is stored under that tag rather than its own key, so at most two currencies
				// exist. For example, a definition tagged Gems becomes Currencies[Gems], and its
				// Key holds the backend identifier.
				var tag = def.Tags.FirstOrDefault(x => x == GarneNia.Player.Currency.Gems || x == GarneNia.Player.Currency.Tickets);
				if(string.IsNullOrEmpty(tag))
					continue;

				var currency = new Data.Currency();
				if(!currency.Load(def))
					continue;

				if (!Currencies.ContainsKey(tag))
					Currencies.Add(tag, currency);
			}
			
			Save();
		}

		public Data.Currency GetCurrency(string localCurrencyKey)
		{
			Data.Currency currency = null;
			return Currencies.TryGetValue(localCurrencyKey, out currency) ? currency : null;
		}
		
		public string GetGemsCurrencyKeyForChilli()
		{
			Data.Currency currency = null;
			// Falls back to the local Gems name when no definition was loaded, so some key is
			// always returned, even if it is only the local name.
			return Currencies.TryGetValue(GarneNia.Player.Currency.Gems, out currency) ? currency.Key : GarneNia.Player.Currency.Gems;
		}

		public string GetTicketsCurrencyKeyForChilli()
		{
			Data.Currency currency = null;
			return Currencies.TryGetValue(GarneNia.Player.Currency.Tickets, out currency) ? currency.Key : GarneNia.Player.Currency.Tickets;
		}

		public void ClearRealMoneyPurchases()
		{
			RealMoneyPurchases.Clear();
		}

		public void SetRealMoneyPurchases(ReadOnlyCollection<RealMoneyPurchaseDefinition> realMoneyPurchaseDefinitions)
		{
			ClearRealMoneyPurchases();
			
			foreach(var def in realMoneyPurchaseDefinitions)
			{
				var rmp = new RealMoneyPurchase();

				if(!rmp.Load(def))
					continue;
						
				if (!RealMoneyPurchases.ContainsKey(rmp.Key))
					RealMoneyPurchases.Add(rmp.Key, rmp);
			}
			
			// Runs after the purchases are loaded. It is skipped outside play mode or when IAP is
			// already initialized.
			if(Application.isPlaying && !IAPManager.Instance.IsInitialized())
				IAPManager.Instance.Initialize();

			Save();
		}

		public RealMoneyPurchase GetRealMoneyPurchase(string itemKey)
		{
			RealMoneyPurchase rmp = null;
			RealMoneyPurchases.TryGetValue(itemKey, out rmp);
			return rmp;
		}

		public void GetRealMoneyIAPItems(IList<IAPItem> outputList)
		{
			foreach(var item in RealMoneyPurchases)
			{
				outputList.Add(new IAPItem(item.Value));
			}
		}

		public void ClearVirtualPurchases()
		{
			VirtualPurchases.Clear();
		}

		public void SetVirtualPurchases(ReadOnlyCollection<VirtualPurchaseDefinition> virtualPurchaseDefinitions)
		{
			ClearVirtualPurchases();
			
			foreach(var def in virtualPurchaseDefinitions)
			{
				var vp = new VirtualPurchase();

				if(!vp.Load(def))
					continue;

				if (!VirtualPurchases.ContainsKey(vp.Key))
					VirtualPurchases.Add(vp.Key, vp);
			}
			
			Save();
		}

		public VirtualPurchase GetVirtualPurchase(string itemKey)
		{
			VirtualPurchase vp = null;
			VirtualPurchases.TryGetValue(itemKey, out vp);
			return vp;
		}

		public void ClearInventoryItems()
		{
			InventoryItems.Clear();
		}

		public void AddInventoryItems(ReadOnlyCollection<InventoryDefinition> inventoryItemDefinitions)
		{
			foreach(var def in inventoryItemDefinitions)
			{
				var item = InventoryItemFactory.Create(def);
				if (item != null && !InventoryItems.ContainsKey(item.Key))
					InventoryItems.Add(item.Key, item);
			}

			Save();
		}

		public T GetInventoryItem<T>(string itemKey) where T : InventoryItem
		{
			InventoryItem item = null;
			InventoryItems.TryGetValue(itemKey, out item);
			return item as T;
		}

		public void ClearPlayerInventoryItems()
		{
			PlayerInventoryItems.Clear();
		}

		public void SetPlayerInventoryItems(ReadOnlyCollection<global::ChilliConnect.PlayerInventoryItem> playerItems)
		{
			ClearPlayerInventoryItems();

			foreach(var playerItem in playerItems)
			{
				var item = PlayerInventoryItemFactory.Create(playerItem);
				// Keyed by InstanceKey, so several owned copies of one inventory definition each
				// get their own entry. When an InstanceKey repeats, the first item is kept.
				if (item != null && !PlayerInventoryItems.ContainsKey(item.InstanceKey))
					PlayerInventoryItems.Add(item.InstanceKey, item);
			}
			
			Save();
		}

		/// <summary>
		/// Adds one owned item without clearing the others, then saves the whole object.
		/// </summary>
		public void AddPlayerInventoryItem(global::ChilliConnect.PlayerInventoryItem playerItem)
		{
			var item = PlayerInventoryItemFactory.Create(playerItem);
			if (item != null && !PlayerInventoryItems.ContainsKey(item.InstanceKey))
				PlayerInventoryItems.Add(item.InstanceKey, item);

			Save();
		}

		public T GetPlayerInventoryItem<T>(string itemKey) where T : Data.PlayerInventoryItem
		{
			Data.PlayerInventoryItem item = null;
			PlayerInventoryItems.TryGetValue(itemKey, out item);
			return item as T;
		}
	}
}
