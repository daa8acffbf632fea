/*
 * Helpers for purchase definitions. One treats an item as a special offer when its tags contain
 * "special". The other reads a numeric "expires" value from the item's custom data.
 */
using System;
using System.Linq;
using GarneNia.Platform.ChilliConnect;
using SdkCore;
using ChilliConnect;

namespace GarneNia.Extensions
{
    public static class RealMoneyPurchaseDefinitionExtension
    {

        public static bool IsSpecialOffer(this RealMoneyPurchaseDefinition item)
        {
            // Exact string match, so a tag "Special" does not count.
            return item.Tags.Contains("special");
        }

        public static double GetSpecialOfferDuration(this RealMoneyPurchaseDefinition item)
        {
            if (item.CustomData != null)
            {
                MultiTypeDictionary map = item.CustomData.AsDictionary();

                if (map.ContainsKey("expires"))
                {
                    return map.GetDouble("expires");
                }
            }

            // -1 is returned when there is no custom data or no "expires" key, which callers can
            // test for.
            return -1;
        }
    }
}
