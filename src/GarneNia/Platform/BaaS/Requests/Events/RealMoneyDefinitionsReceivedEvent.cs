/*
 * Event carrying the real-money purchase definitions response, raised after those definitions are
 * stored; the response is dropped on return to the pool.
 */
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class RealMoneyDefinitionsReceivedEvent : AbstractRequestEvent
    {
        public RealMoneyDefinitionsReceivedEvent() : base() { }

        public GetRealMoneyPurchaseDefinitionsResponse Response { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Response = null;
        }
    }
}
