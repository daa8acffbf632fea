/*
 * Event carrying the result of a virtual purchase, with a lookup that finds one rewarded item by
 * its key.
 */
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class MakeVirtualPurchaseEvent : AbstractRequestEvent
    {
        public MakeVirtualPurchaseEvent() : base() { }

        public MakeVirtualPurchaseResponse Response { get; set; }

        /// <summary>
        /// Scans the reward items in order and returns the first one whose key equals itemKey,
        /// using ordinal, case-sensitive string equality. If there is no response or no match, it
        /// returns false and leaves rewardItem null.
        /// </summary>
        public bool TryGetRewardItem(string itemKey, out PurchaseInventoryExchange rewardItem)
        {
            rewardItem = null;

            if (Response != null)
            {
                for (int i = 0; i < Response.Rewards.Items.Count; i++)
                {
                    PurchaseInventoryExchange item = Response.Rewards.Items[i];
                    if (item.Key.Equals(itemKey))
                    {
                        rewardItem = item;
                        return true;
                    }
                }
            }

            return false;
        }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Response = null;
        }
    }
}
