/*
 * Economy item for a virtual-currency purchase, loaded only from a server definition's name, key
 * and tags.
 */
using System;
using System.Linq;
using SdkCore;
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class VirtualPurchase : EconomyItem
    {
        public VirtualPurchase() : base()
        {
           
        }

        public bool Load(global::ChilliConnect.VirtualPurchaseDefinition virtualPurchaseDefinition)
        {
            if (virtualPurchaseDefinition == null)
            {
                return false;
            }

            // Unlike RealMoneyPurchase, no custom data is read, so any non-null definition loads
            // successfully.
            Initialize(virtualPurchaseDefinition.Name, virtualPurchaseDefinition.Key, virtualPurchaseDefinition.Tags.ToArray());

            return true;
        }
    }
}
