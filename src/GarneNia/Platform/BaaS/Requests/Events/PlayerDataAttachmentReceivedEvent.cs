/*
 * Signal-only event with no fields of its own beyond the base Request.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class PlayerDataAttachmentReceivedEvent : AbstractRequestEvent
    {
        public PlayerDataAttachmentReceivedEvent() : base() { }
    }
}
