/*
 * Builds the typed PlayerInventoryItem subclass for a server inventory record. It first tries the
 * record's key directly as a type tag. Otherwise it looks up the economy's inventory item
 * definition for that key and matches that definition's tags against the registered type tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SdkCore;
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    public static class PlayerInventoryItemFactory
    {
		private static Dictionary<string, Func<PlayerInventoryItem>> Factory = new Dictionary<string, Func<PlayerInventoryItem>>
		{
			{ PremiumChoicePlayerInventoryItem.TypeTag, () => new PremiumChoicePlayerInventoryItem() },
            { EpisodePlayerInventoryItem.TypeTag, () => new EpisodePlayerInventoryItem() },
            { IAPPlayerInventoryItem.TypeTag, () => new IAPPlayerInventoryItem() },
            { StoryPlayerInventoryItem.TypeTag, () => new StoryPlayerInventoryItem() }
		};

        public static PlayerInventoryItem Create(global::ChilliConnect.PlayerInventoryItem playerInventoryItem)
        {
            if (playerInventoryItem == null)
            {
                return null;
            }
              
            // Fast path: the record key itself equals a type tag, for example "iap" maps straight
            // to IAPPlayerInventoryItem.
            if (Factory.ContainsKey(playerInventoryItem.Key))
            {
                var item = Factory[playerInventoryItem.Key]();
                return item.Load(playerInventoryItem) ? item : null;
            }

            // Fallback: the item definition stored under the same key in EconomySettings supplies
            // the tags.
            Data.InventoryItem inventoryItem = EconomySettings.Instance.GetInventoryItem<Data.InventoryItem>(playerInventoryItem.Key);
            if (inventoryItem != null)
            {
                // Takes the first registered tag the definition carries. A default pair means no
                // tag matched, and the method then returns null.
                var factoryItem = Factory.FirstOrDefault(x => inventoryItem.HasTag(x.Key));
                if(!factoryItem.Equals(default(KeyValuePair<string, Func<PlayerInventoryItem>>)))
                {
                    var item = factoryItem.Value();
                    // Returns null when loading the record fails, as in the direct path.
                    return item.Load(playerInventoryItem) ? item : null;
                }

                return null;
            }            

            return null;
        }
	}
}
