/*
 * A text choice marked premium. Its gem cost, ticket cost and watch-ad flag come from economy
 * metadata found by key, and the serialized values are used only when no metadata exists for that
 * key. Purchase state is read from the player's economy inventory, using the item key that the
 * same metadata supplies.
 */
using GarneNia.Platform;
using GarneNia.Platform.Data;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;

namespace GarneNia.StorySystem.Choices
{
    /// <summary>
    /// Extends <see cref="TextChoice"/> to provide a premium option on a <see cref="ChoiceNode"/> requiring gems.
    /// </summary>
    [AddComponentMenu("Raltarix/Raltarix: Premium Text")]
    public class PremiumTextChoice
        : TextChoice, IPremiumChoice
    {
        [SerializeField]
        private string key;

        [SerializeField]
        [VerifyGreaterOrEqual(0)]
        private int gemCosts;

        [SerializeField]
        [VerifyGreaterOrEqual(0)]
        private int ticketCosts;

        [SerializeField]
        private bool watchAdToUnlock;

        /// <summary>
        /// Each getter repeats the metadata lookup on every read. For example, with metadata
        /// TicketCost 3 and ticketCosts 1 the result is 3; the result is 1 only when the lookup
        /// returns null.
        /// </summary>
        public int GemCost
        {
            get
            {
                var metadata = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(key);
                return metadata != null ? metadata.GemCost : gemCosts;
            }
        }

        public int TicketCost
        {
            get
            {
                var metadata = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(key);
                return metadata != null ? metadata.TicketCost : ticketCosts;
            }
        }

        public bool WatchAdToUnlock
        {
            get
            {
                var metadata = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(key);
                return metadata != null ? metadata.WatchAdToUnlock : watchAdToUnlock;
            }
        }

        /// <summary>
        /// Settable, so code can point the choice at another metadata entry; the cost getters and
        /// IsPurchased follow the new key on their next read.
        /// </summary>
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// False whenever the key has no metadata, because the inventory item key comes only from
        /// that metadata.
        /// </summary>
        public bool IsPurchased
        {
            get
            {
                string itemKey;
                return TryGetItemKey(out itemKey) && 
                       EconomySettings.Instance.GetPlayerInventoryItem<PremiumChoicePlayerInventoryItem>(itemKey) != null;
            }
        }

        private bool TryGetItemKey(out string itemKey)
        {
            // Set to empty before the lookup so the out value is assigned on the false path too.
            itemKey = string.Empty;
            var metadata = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>(key);
            if (metadata != null)
            {
                itemKey = metadata.ItemKey;
                return true;
            }
            return false;
        }
    }
}
