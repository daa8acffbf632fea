/*
 * Counterpart of the registration event, for a token that was removed; its service and token
 * fields are likewise cleared on return to the pool.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class PushTokenUnregisteredEvent : AbstractRequestEvent
    {
        public PushTokenUnregisteredEvent() : base() { }

        public string Service { get; set; }

        public string DeviceToken { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            Service = null;
            DeviceToken = null;
        }
    }
}
