/*
 * Event carrying the metadata of the episode that was reset; the episode reference is dropped when
 * the instance goes back to the pool.
 */
using GarneNia.Platform.Data;


namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class EpisodeResetEvent : AbstractRequestEvent
    {
        public EpisodeResetEvent() : base() { }

        public EpisodeMetadata Episode { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Episode = null;
        }
    }
}
