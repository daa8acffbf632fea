/*
 * Signal-only event; it adds nothing to the base, which holds Request.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class PlayerDataReceivedEvent : AbstractRequestEvent
    {
        public PlayerDataReceivedEvent() : base() { }
    }
}
