/*
 * Event carrying the previous ticket replenish time and a change in seconds; both return to zero
 * on pooling, before the base clears Request.
 */
using System;

namespace NorleRel.BaaS.Request.Events
{
    class ModifyTicketReplenishTimeEvent : global::GarneNia.Platform.BaaS.Requests.Events.AbstractRequestEvent
    {
        public ModifyTicketReplenishTimeEvent() : base()
        {
        }

        public TimeSpan OldReplenishTime { get; set; }
        public int DeltaSeconds { get; set; }

        public override void OnReturnedToPool()
        {
            OldReplenishTime = new TimeSpan();
            DeltaSeconds = 0;
            base.OnReturnedToPool();
        }
    }
}
