/*
 * Event carrying a player's user name, display name and email; when the instance is pooled again,
 * the base clears Request and then all three fields are set to null.
 */
namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class PlayerDetailsReceivedEvent : AbstractRequestEvent
    {
        public PlayerDetailsReceivedEvent() : base() { }

        public string UserName { get; set; }

        public string DisplayName { get; set; }

        public string Email { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();

            UserName = null;
            DisplayName = null;
            Email = null;
        }
    }
}
