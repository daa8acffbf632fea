/*
 * Builds the matching InventoryItem subclass for an InventoryDefinition by comparing its tags with
 * the known type tags, then loads the new item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.Data
{
	public static class InventoryItemFactory
	{
		private static Dictionary<string, Func<InventoryItem>> Factory = new Dictionary<string, Func<InventoryItem>> ()
		{
			{PremiumChoiceInventoryItem.TypeTag,	() => new PremiumChoiceInventoryItem()},
			{EpisodeInventoryItem.TypeTag,			() => new EpisodeInventoryItem()},
			{StoryInventoryItem.TypeTag,			() => new StoryInventoryItem()},
            {IAPInventoryItem.TypeTag,              () => new IAPInventoryItem()},
		};

		public static InventoryItem Create (InventoryDefinition inventoryItem)
		{
			if (inventoryItem == null)
			{
				return null;
			}

			// If several type tags are present, the chosen type follows the dictionary's
			// enumeration order. A default pair, with null key and value, means no tag matched.
			var keyValuePair = Factory.FirstOrDefault (x => inventoryItem.Tags.Contains (x.Key));

			if (keyValuePair.Equals (default(KeyValuePair<string, Func<InventoryItem>>))) {
				return null;
			}

			InventoryItem item = keyValuePair.Value.Invoke ();
			// A failed load yields null instead of the partly filled item.
			return item.Load (inventoryItem) ? item : null;
		}
	}
}
