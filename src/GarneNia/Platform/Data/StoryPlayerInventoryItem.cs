/*
 * Marks a player inventory item with the story type tag. StoryMetadata checks for this item to
 * decide whether a story is unlocked.
 */
using System;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class StoryPlayerInventoryItem : PlayerInventoryItem
    {
        public const string TypeTag = "STORY_INVENTORY_ITEM";

        public StoryPlayerInventoryItem() : base()
        {
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }
    }
}
