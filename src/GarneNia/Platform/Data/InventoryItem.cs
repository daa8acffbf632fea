/*
 * Base for inventory items built from a ChilliConnect InventoryDefinition; subclasses differ by
 * type tag and extra attributes.
 */
using System.Linq;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public abstract class InventoryItem : EconomyItem
	{
		protected abstract string TypeTagEnforcer
		{ 
			get; 
		}

		protected InventoryItem() : base()
		{
			
		}

		/// <summary>
		/// Returns false only for a null definition or a failed attribute load. A definition
		/// without dictionary custom data loads as true, with name, key and tags only.
		/// </summary>
		public bool Load (InventoryDefinition inventoryItemDefinition)
		{
			if (inventoryItemDefinition == null)
			{
				return false;
			}

			this.Initialize (inventoryItemDefinition.Name, inventoryItemDefinition.Key, inventoryItemDefinition.Tags.ToArray ());

			if (inventoryItemDefinition.CustomData != null && inventoryItemDefinition.CustomData.IsDictionary())
			{
				var dictionary = inventoryItemDefinition.CustomData.AsDictionary ();

				if (dictionary != null) {
					return this.Load (dictionary);
				}
			}

			return true;
		}
	}
}
