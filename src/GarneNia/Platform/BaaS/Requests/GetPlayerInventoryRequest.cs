/*
 * Loads the player's inventory from the ChilliConnect economy service, stores it in
 * EconomySettings and brings the player's special offer records in line with it. On success the
 * handler stores the items, fires the static OnInventoryItemsRecieved event, updates special
 * offers, sends an InventoryReceivedEvent and finishes. The offer update may chain a
 * SetPlayerDataRequest to save the player record. On error the request logs and fails without
 * touching stored data.
 */
using System;

using ChilliConnect;
using GarneNia.Extensions;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using elbeRo;
using elbeRo.Database;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using elbeRo.Serialization;
using elbeRo.Singleton;
using TapDaqUnity;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Get player inventory request.
    /// </summary>
    public sealed class GetPlayerInventoryRequest : AbstractPlayerRequest
    {
        //==================================================       
        #region Init

        public GetPlayerInventoryRequest(IPlayer player) : base(player)
        {
        }

        /// <summary>
        ///  Event for when the player inventory from baas has been requested.
        /// </summary>
        public static event Action OnInventoryItemsRecieved = delegate
        {
        };

        #endregion


   

        //==================================================
        #region Methods

        protected override void StartRequest()
        {
            this.GetInventory();
        }


        /// <summary>
        /// Requests the player's inventory from the economy service.
        /// </summary>
        private void GetInventory()
        {
            this.StatusMessage = "BaaS.Status.RequestingPlayerInventory";

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.Economy.GetInventory(
                delegate(GetInventoryResponse response)
                {
                    this.HandleGetInventoryResponse(response);
                },
                delegate(GetInventoryError error)
                {
                    this.HandleGetInventoryError(error);
                });
        }


        /// <summary>
        /// Sets the received inventory items into the EconomySettings singleton class
        /// and synchronizes the player's special offers.
        /// </summary>
        /// <param name="response">Response.</param>
        private void HandleGetInventoryResponse(GetInventoryResponse response) 
        {
            EconomySettings.Instance.SetPlayerInventoryItems(response.Items);
            //Trigger OnInvenetory data has been set
            OnInventoryItemsRecieved();

            // Runs after the items are stored and the static event has fired, so listeners to that
            // event see the inventory before any special offer record changes.
            this.SynchronizeSpecialOffers(response);

            EventSystem.Instance.SendEvent<InventoryReceivedEvent>((__e) => 
            { 
                __e.Request= this;
                __e.Response = response;
            });

            string message = "BaaS.Status.PlayerInventoryReceived";

            Debug.Log(message);
            
            //Next Login Request Step
            this.FinishWithMessage(message);
        }


        /// <summary>
        /// Handles the get inventory error.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandleGetInventoryError(GetInventoryError error)
        {
            string message = "An error occurred while getting the player inventory: " + error.ErrorDescription;

            Debug.LogError(message);

            this.FinishWithError(message);
        }

        /// <summary>
        /// Synchronizes player special offers from loaded inventory.
        /// </summary>
        /// <param name="response"> Recieved inventory data from Baas.</param>
        private void SynchronizeSpecialOffers(GetInventoryResponse response)
        {
            bool flag = true;
            bool save = false;

            foreach (PlayerInventoryItem item in response.Items)
            {
                // Each inventory item is matched to a special offer through the string stored
                // under its itemkey instance data.
                string itemKey = item.GetInstanceDataString("itemkey");
                SpecialOfferRecord specialOffer;

                // An item with no offer record gets one, dated now, only when its metadata exists
                // and carries the special tag. The record is then fetched again so it can be
                // marked below.
                if (!this.Player.Record.TryGetSpecialOffer(itemKey, out specialOffer))
                {
                    Platform.Data.Metadata metadata = EconomySettings.Instance.GetMetadata<Platform.Data.Metadata>(itemKey);
                    if (metadata != null && metadata.HasTag("special"))
                    {
                        this.Player.Record.AddSpecialOffer(itemKey, DateTime.Now);
                        this.Player.Record.TryGetSpecialOffer(itemKey, out specialOffer);

                        save |= flag;
                    }
                }
                else
                {
                    // An existing record asks for a save only if it was not yet marked purchased,
                    // so re-reading an inventory whose offers are all marked causes no save.
                    save |= specialOffer.IsPurchased == false;
                }

                // Every offer record found or created for an item in the inventory is marked
                // purchased.
                if (specialOffer)
                {
                    specialOffer.IsPurchased = true;
                }
            }

            // The save request is chained only when a record was created or changed from
            // unpurchased; with no special items, nothing is written back.
            if (save)
            {
                this.ContinueWith(new SetPlayerDataRequest(this.Player));
            }
        }

        #endregion
    }
}
