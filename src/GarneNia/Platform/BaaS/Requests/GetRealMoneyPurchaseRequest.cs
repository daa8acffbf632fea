/*
 * Fetches the real-money purchase definitions tagged with the game's IP name, stores them in the
 * economy settings and adds newly seen special offers to the player's record. Each special offer
 * not yet in the record gets an expiry of now plus its duration. If any offer was added, a save
 * request for the player data is chained. A definitions event carrying the response is then
 * raised, and the request finishes with a status key.
 */
using System;
using ChilliConnect;
using GarneNia.Extensions;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetRealMoneyPurchaseRequest : AbstractPlayerRequest
    {
        public GetRealMoneyPurchaseRequest(Player.IPlayer player) : base(player)
        { }

        protected override void StartRequest()
        {
            RequestRealMoneyPurchaseDefinitions();
        }

        private void RequestRealMoneyPurchaseDefinitions()
        {
            StatusMessage = "BaaS.Status.RequestRealMoneyPurchaseDefinitions";

            GetRealMoneyPurchaseDefinitionsRequestDesc getRealMoneyPurchaseDefinitionsRequestDesc = new GetRealMoneyPurchaseDefinitionsRequestDesc();
            // The single tag limits the catalog query to definitions that carry GameSettings'
            // IPName.
            getRealMoneyPurchaseDefinitionsRequestDesc.Tags = new System.Collections.Generic.List<string>() { GameSettings.Instance.IPName };

            var sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetRealMoneyPurchaseDefinitions(getRealMoneyPurchaseDefinitionsRequestDesc,
                                           (GetRealMoneyPurchaseDefinitionsRequest request, GetRealMoneyPurchaseDefinitionsResponse response) =>
                                           {
                                               HandleRealMoneyPurchaseDefinitionsResponse(response);
                                           },
                                           (GetRealMoneyPurchaseDefinitionsRequest request, GetRealMoneyPurchaseDefinitionsError error) =>
                                           {
                                               HandleRealMoneyPurchaseDefinitionsError(error);
                                           });
        }

        private void HandleRealMoneyPurchaseDefinitionsResponse(GetRealMoneyPurchaseDefinitionsResponse response)
        {
            EconomySettings.Instance.SetRealMoneyPurchases(response.Items);

            // Runs after the definitions are stored and before the event is sent, so event
            // listeners see the record with the new offers already added.
            SynchornizeSpecialOffers(response);

            elbeRo.EventSystems.EventSystem.Instance.SendEvent<RealMoneyDefinitionsReceivedEvent>((@event) =>
            {
                @event.Request = this;
                @event.Response = response;
            });

            FinishWithMessage("BaaS.Status.RealMoneyPurchaseDefinitionsReceived");
        }

        private void HandleRealMoneyPurchaseDefinitionsError(GetRealMoneyPurchaseDefinitionsError error)
        {
            var details = error.ErrorDescription;
            UnityEngine.Debug.LogError(details);

            FinishWithError(details);
        }

        private void SynchornizeSpecialOffers(GetRealMoneyPurchaseDefinitionsResponse response)
        {
            bool dirtyRecord = false;

            for (int i = 0; i < response.Items.Count; i++)
            {
                RealMoneyPurchaseDefinition realMoneyPurchaseDefinition = response.Items[i];

                if (realMoneyPurchaseDefinition.IsSpecialOffer())
                {
                    // Offers already in the record are skipped, so a later fetch never pushes back
                    // an existing expiry.
                    if (!Player.Record.HasSpecialOffer(realMoneyPurchaseDefinition.Key))
                    {
                        double duration = realMoneyPurchaseDefinition.GetSpecialOfferDuration();
                        // The expiry is local DateTime.Now plus the duration in minutes: a
                        // 90-minute offer first seen at 14:00 expires at 15:30. The |= keeps
                        // dirtyRecord true once any AddSpecialOffer call returns true.
                        dirtyRecord |= Player.Record.AddSpecialOffer(realMoneyPurchaseDefinition.Key,
                        (DateTime.Now).AddMinutes(duration));
                    }
                }
            }

            if (dirtyRecord)
            {
                // A chained SetPlayerDataRequest saves the record only when an offer was added, so
                // unchanged data is not written.
                ContinueWith(new SetPlayerDataRequest(Player));
            }
        }
    }
}
