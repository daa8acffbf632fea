/*
 * Base class for pooled events that holds the request which raised the event; the reference is
 * cleared on return to the pool, so a reused event does not keep the previous request.
 */
using elbeRo.EventSystems.Events;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public abstract class AbstractRequestEvent : GameEvent
    {
        protected AbstractRequestEvent()
        { }

        public IRequest Request { get; set; }

        public override void OnReturnedToPool()
        {
            Request = null;
            base.OnReturnedToPool();
        }
    }
}
