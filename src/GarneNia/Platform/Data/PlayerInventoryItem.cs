/*
 * Base for typed player inventory entries. It copies the item id, name and key from a server
 * inventory record, then loads attribute data from the record's instance data dictionary. A
 * required InstanceKey string attribute is registered for every subclass, and each subclass must
 * supply a type tag.
 */
using System;
using SdkCore;
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public abstract class PlayerInventoryItem : ChilliData
	{
        public const string InstanceKeyDBKey = "InstanceKey";

        /// <summary>
        /// Required attribute with an empty-string default. Subclasses add their own attributes in
        /// their constructors, which run after this base constructor.
        /// </summary>
        StringAttribute instanceKeyAttribute = new StringAttribute(InstanceKeyDBKey, DataRequirement.kRequired, string.Empty);
		public PlayerInventoryItem()
		{
            // The plain properties start as empty strings, not null, so they hold a value even
            // before Load runs.
            ItemID = string.Empty;
            Name = string.Empty;
            Key = string.Empty;

            AddAttribute(instanceKeyAttribute);
        }
        
        public string ItemID { get; set; }

        public string Name { get; set; }

        public string Key { get; set; }

        public string InstanceKey { get { return instanceKeyAttribute.Value; } }

        /// <summary>
        /// The id, name and key are copied before the instance data is checked. If the data is
        /// missing or is not a dictionary, the method returns false with these fields already
        /// overwritten.
        /// </summary>
        public bool Load(global::ChilliConnect.PlayerInventoryItem instanceItem)
        {
            if (instanceItem == null)
            {
                return false;
            }

            ItemID = instanceItem.ItemId;
            Name = instanceItem.Name;
            Key = instanceItem.Key;

            if (instanceItem.InstanceData != null && instanceItem.InstanceData.IsDictionary())
            {
                var customData = instanceItem.InstanceData.AsDictionary();
                if (customData != null)
                {
                    // Delegates to the inherited dictionary Load, whose result becomes the result
                    // of this method.
                    return Load(customData);
                }
            }

            return false;
        }

        /// <summary>
        /// Each concrete subclass returns its own TypeTag constant here.
        /// </summary>
        protected abstract string TypeTagEnforcer { get; }
	}
}
