/*
 * Request event that also carries the affected player; when the event returns to the pool, the
 * player is cleared after the base clears Request.
 */
using GarneNia.Player;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public abstract class AbstractPlayerRequestEvent : AbstractRequestEvent
    {
        protected AbstractPlayerRequestEvent() : base()
        { }

        public IPlayer Player { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Player = null;
        }
    }
}
