/*
 * Fetches custom catalog definitions of type PREMIUM_CHOICE_METADATA tagged with the game's IP
 * name, one page at a time, and adds them to EconomySettings as metadata. Each successful page
 * adds its items and, while more remain, chains a new request for the following page. An error
 * logs and fails the request. Unlike the meta definitions request, no page clears existing
 * metadata first, so these items are added alongside whatever metadata is already stored.
 */
using System.Collections.Generic;
using ChilliConnect;
using GarneNia.Extensions;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using elbeRo;
using elbeRo.Extensions;
using elbeRo.Singleton;
using TapDaqUnity;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Get premium choices metadata.
    /// </summary>
    public sealed class GetPremiumChoicesMetadata : AbstractRequest
    {
        //==================================================       
        #region Init

        public GetPremiumChoicesMetadata(int page = 1)
        {
            this.Page = page;
        }

        #endregion


        //==================================================       
        #region Properties

        private int Page { get; set; }

        #endregion


        //==================================================
        #region Methods

        protected override void StartRequest()
        {
            this.RequestPremiumChoicesMetadataDefinitions();
        }


        /// <summary>
        /// Requests a page of premium choices metadata custom definitions from the catalog.
        /// </summary>
        private void RequestPremiumChoicesMetadataDefinitions()
        {
            Debug.Log("Requesting premium choices metadata custom types.");

            this.StatusMessage = "BaaS.Status.RequestingPremiumChoicesMetadataCustomTypes";

            GetCustomDefinitionsRequestDesc request = new GetCustomDefinitionsRequestDesc("PREMIUM_CHOICE_METADATA");
            // Only definitions carrying the IP name tag are requested, so content tagged for other
            // IPs in the same catalog is left out.
            request.Tags = new List<string> { GameSettings.Instance.IPName };
            request.Page = this.Page;

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetCustomDefinitions(
                request,
                delegate(GetCustomDefinitionsRequest __request, GetCustomDefinitionsResponse response)
                {
                    this.HandleGetPremiumChoiceMetadataResponse(response);
                },
                delegate(GetCustomDefinitionsRequest __request, GetCustomDefinitionsError error)
                {
                    this.HandleGetPremiumChoiceMetadataError(error);
                });
        }


        /// <summary>
        /// Adds the received premium choices metadata to the EconomySettings singleton class
        /// and requests the next page when more remain.
        /// </summary>
        /// <param name="response">Response.</param>
        private void HandleGetPremiumChoiceMetadataResponse(GetCustomDefinitionsResponse response)
        {
            // Uses the same AddMetadata call as the meta definitions request.
            EconomySettings.Instance.AddMetadata(response.Items);

            // With 25 items and a page size of 10, pages 1 and 2 chain onward (25 > 10 and 25 >
            // 20), and page 3 stops because 25 > 30 is false.
            if (response.Total > response.Page * response.PageSize)
            {
                this.ContinueWith(new GetPremiumChoicesMetadata(this.Page + 1));
            }

            string message = "Premium choice metadata custom types request successful. Custom Types received!";

            Debug.Log(message);

            this.FinishWithMessage(message);
        }

        /// <summary>
        /// Handles the GetPremiumChoiceMetadata error.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandleGetPremiumChoiceMetadataError(GetCustomDefinitionsError error)
        {
            // A failed page ends the chain, and the pages already added stay in the metadata.
            Debug.LogError(error.ErrorDescription);

            this.FinishWithError(error.ErrorDescription);
        }

        #endregion
    }
}
