/*
 * Builds the local player's ticket label. It shows the ticket count formatted with ToCredits when
 * any tickets remain. With none left, it shows the time until the replenish timestamp, or an empty
 * string once that moment has passed.
 */
namespace GarneNia.UI
{
    using GarneNia.Extensions;
    using GarneNia.Player;
    using elbeRo.Extensions;
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public static class GUIUtility
    {
        public static string GetTicketsText()
        {
            int ticketCount = LocalPlayer.Instance.Record.Tickets;
            // Without tickets, show the time until they are replenished.
            if (ticketCount <= 0)
            {
                DateTime replenishTime;
                replenishTime = LocalPlayer.Instance.ReplenishTimeStamp;
                // A timestamp 90 seconds ahead gives TotalSeconds of 90 and a time string. A
                // timestamp already past gives zero or less, which returns an empty string.
                TimeSpan timeDiff = replenishTime - DateTime.Now;
                if (timeDiff.TotalSeconds > 0)
                {
                    return timeDiff.ToDynamicTimeString("D");
                }
                else
                {
                    return string.Empty;
                }
            }

            return LocalPlayer.Instance.Record.Tickets.ToCredits();
        }
    }
}
