/*
 * Marks a player inventory item with the premium choice type tag and adds no attributes beyond the
 * base instance key.
 */
using System;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class PremiumChoicePlayerInventoryItem : PlayerInventoryItem
	{
        public const string TypeTag = "PREMIUM_CHOICE_INVENTORY_ITEM";

        public PremiumChoicePlayerInventoryItem()
        {
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }
	}
}
