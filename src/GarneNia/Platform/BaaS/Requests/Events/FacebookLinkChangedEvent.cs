/*
 * Event reporting whether the Facebook link is present; on return to the pool the flag is reset to
 * false before the base clears the request.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class FacebookLinkChangedEvent : AbstractRequestEvent
    {
        public FacebookLinkChangedEvent() : base() { }

        public bool IsFacebookLinked { get; set; }

        public override void OnReturnedToPool()
        {
            IsFacebookLinked = false;
            base.OnReturnedToPool();
        }
    }
}
