/*
 * Event carrying the ChilliConnect inventory response; the response is released when the pooled
 * instance is returned.
 */
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class InventoryReceivedEvent : AbstractRequestEvent
    {
        public InventoryReceivedEvent() : base() { }

        public GetInventoryResponse Response { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Response = null;
        }
    }
}
