/*
 * Player event carrying the currency balance response; on return to the pool, the base classes
 * clear Request and Player, then the response is cleared.
 */
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class PlayerCurrencyBalanceChangeEvent : AbstractPlayerRequestEvent
    {
        public PlayerCurrencyBalanceChangeEvent() : base() { }

        public GetCurrencyBalanceResponse Response { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Response = null;
        }
    }
}
