/*
 * Event carrying the metadata definitions response from ChilliConnect; the response is released
 * when the pooled event is returned, so the pool does not hold it.
 */
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class MetaDataReceivedEvent : AbstractRequestEvent
    {
        public MetaDataReceivedEvent() : base() { }

        public GetMetadataDefinitionsResponse Response { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Response = null;
        }
    }
}
