/*
 * Event that describes a currency replenishment: which currency, how much was awarded and when the
 * next replenishment is due.
 */
using GarneNia.Platform.Data;
using System;

namespace GarneNia.Platform.BaaS.Requests.Events
{
    public sealed class CurrencyReplenishedEvent : AbstractRequestEvent
    {
        public CurrencyReplenishedEvent() : base() { }

        public DateTime NextReplenishTime { get; set; }

        public string Currency { get; set; }

        public float Awarded { get; set; }

        public override void OnReturnedToPool()
        {
            // The fields go back to their defaults (MinValue, null, zero), so the next user of
            // this pooled instance starts empty.
            NextReplenishTime = DateTime.MinValue;
            Currency = null;
            Awarded = 0f;

            base.OnReturnedToPool();
        }
    }
}
