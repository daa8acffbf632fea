/*
 * Models an episode entry in a player's inventory with two required boolean attributes, reward
 * redeemed and ad watched, both defaulting to true. The constructor registers both attributes with
 * the base data object. The properties read their current values from the attributes.
 */
using System;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class EpisodePlayerInventoryItem : PlayerInventoryItem
	{
        public const string TypeTag = "EPISODE_INVENTORY_ITEM";
        public const string RewardRedeemedDBKey = "RewardRedeemed";
        public const string AdWatchedDBKey = "AdWatched";

        /// <summary>
        /// The attribute is keyed by RewardRedeemedDBKey, marked required, and starts at true
        /// before any load.
        /// </summary>
        BoolAttribute rewardRedeemedAttribute = new BoolAttribute(RewardRedeemedDBKey, DataRequirement.kRequired, true);
        BoolAttribute adWatchedAttribute = new BoolAttribute(AdWatchedDBKey, DataRequirement.kRequired, true);

        public EpisodePlayerInventoryItem()
        {
            // The attributes are registered in the constructor so each new instance carries both
            // before the inherited Load fills them from instance data.
            AddAttribute(rewardRedeemedAttribute);
            AddAttribute(adWatchedAttribute);
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }

        public bool RewardRedeemed
        {
            get
            {
                return rewardRedeemedAttribute.Value;
            }
        }

        public bool AdWatched
        {
            get
            {
                return adWatchedAttribute.Value;
            }

            set
            {
                adWatchedAttribute.Load(true);
            }
        }
    }
}
