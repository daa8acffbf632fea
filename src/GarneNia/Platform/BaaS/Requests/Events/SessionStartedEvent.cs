/*
 * Signal-only event for a started session; it holds only the base Request.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class SessionStartedEvent : AbstractRequestEvent
    {
        public SessionStartedEvent()
        { }
    }
}
