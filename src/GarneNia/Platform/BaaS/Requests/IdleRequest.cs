/*
 * A request that starts nothing and whose coroutine yields null every frame without end, so it
 * never finishes by itself.
 */
using System.Collections;

namespace GarneNia.Platform.BaaS.Requests
{
    public class IdleRequest : AbstractRequest
    {
        public IdleRequest()
        {
        }

        protected override void StartRequest()
        {
        }

        protected override IEnumerator PerformRequest()
        {
            while ( true )
            {
                yield return null;
            }
        }
    }
}
