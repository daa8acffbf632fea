/*
 * Economy metadata for a premium choice, tagged "premium_choices". On top of the base cost it adds
 * a required ticket cost (default 0) and a required watch-ad flag (default false).
 */
using System;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [System.Serializable]
    public class PremiumChoiceMetadata : EconomyMetadata
    {
        public const string TypeTag = "premium_choices";
        public const string TicketCostDBKey = "TicketCost";
        public const string WatchAdToUnlockDBKey = "WatchAdToUnlock";

        IntAttribute ticketCostAttribute = new IntAttribute(TicketCostDBKey, DataRequirement.kRequired, 0);
        BoolAttribute watchAdToUnlockAttribute = new BoolAttribute(WatchAdToUnlockDBKey, DataRequirement.kRequired, false);

        public PremiumChoiceMetadata() : base()
        {
            AddAttribute(ticketCostAttribute);
            AddAttribute(watchAdToUnlockAttribute);
        }

        protected override string TypeTagEnforcer { get { return TypeTag; } }

        /// <summary>
        /// The gem cost is the base EconomyMetadata Cost, exposed under this name. The separate
        /// ticket cost comes from its own attribute.
        /// </summary>
        public int GemCost { get { return Cost; } }
        public int TicketCost { get { return ticketCostAttribute.Value; } }
        public bool WatchAdToUnlock { get { return watchAdToUnlockAttribute.Value; } }
    }
}
