/*
 * Marks a player inventory item with the "iap" type tag and adds no attributes beyond the base
 * instance key.
 */
using System;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class IAPPlayerInventoryItem : PlayerInventoryItem
	{
        public const string TypeTag = "iap";
    
        public IAPPlayerInventoryItem()
        {
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }
	}
}
