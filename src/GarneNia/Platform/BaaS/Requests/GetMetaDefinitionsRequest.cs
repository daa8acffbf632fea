/*
 * Fetches metadata definitions from the ChilliConnect catalog one page at a time and adds them to
 * EconomySettings. The first page clears the stored metadata so a new run starts empty. Each
 * successful page adds its items, broadcasts a MetaDataReceivedEvent carrying this request and the
 * response, and chains the next page while more items remain. An error logs and fails the request,
 * leaving the pages already added in place.
 */
using ChilliConnect;
using GarneNia.Extensions;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using GarneNia.UI;
using elbeRo;
using elbeRo.EventSystems;
using elbeRo.Extensions;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Get meta definitions request.
    /// </summary>
    public sealed class GetMetaDefinitionsRequest : AbstractRequest
    {
        //==================================================       
        #region Init

        public GetMetaDefinitionsRequest(int page = 1)
        {
            // Page numbers start at 1; any other value skips the clear and fetches that page
            // directly.
            this.page = page;
        }


        #endregion

        private int page = 1;

        //==================================================
        #region Methods

        protected override void StartRequest()
        {
            this.RequestMetaDefinitions();
        }


        /// <summary>
        /// Requests a page of metadata definitions from the catalog.
        /// </summary>
        private void RequestMetaDefinitions()
        {
            // Only the first page clears, so later pages of the same run add to what earlier pages
            // stored.
            if (this.page == 1)
            {
                EconomySettings.Instance.ClearMetadata();
            }

            Debug.Log("Requesting meta definitions.");

            this.StatusMessage = "BaaS.Status.RequestingMetaDefinitions";
            GetMetadataDefinitionsRequestDesc request = new GetMetadataDefinitionsRequestDesc();
            request.Page = page;

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetMetadataDefinitions(
                request,
                delegate(GetMetadataDefinitionsRequest __request, GetMetadataDefinitionsResponse response)
                {
                    this.HandleMetaDefinitionsResponse(response);
                },
                delegate(GetMetadataDefinitionsRequest __request, GetMetadataDefinitionsError error)
                {
                    this.HandleMetaDefinitionsError(error);
                });
        }


        /// <summary>
        /// Adds the received metadata definitions to the EconomySettings singleton class
        /// and requests the next page when more remain.
        /// </summary>
        /// <param name="response">Response.</param>
        private void HandleMetaDefinitionsResponse(GetMetadataDefinitionsResponse response) 
        {
            EconomySettings.Instance.AddMetadata(response.Items);

            //Trigger event
            EventSystem.Instance.SendEvent<MetaDataReceivedEvent >((__e) => 
            { 
                __e.Request= this;
                __e.Response = response;
            });

            // More pages remain while Total exceeds Page times PageSize. With 45 items and a size
            // of 20, page 2 covers 40 so page 3 is requested; page 3 covers 60, so the chain
            // stops.
            if (response.Total > response.Page * response.PageSize)
            {
                // The next page number comes from this request's field, not from the Page value in
                // the response.
                this.ContinueWith(new GetMetaDefinitionsRequest(this.page + 1));
            }

            string message = "Meta definitions request successful. Meta definitions received!";

            Debug.Log(message);
         
            //Next Login Request Step
            this.FinishWithMessage(message);
        }


        /// <summary>
        /// Handles the meta definitions error.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandleMetaDefinitionsError(GetMetadataDefinitionsError error)
        {
            Debug.LogError(error.ErrorDescription);

            this.FinishWithError(error.ErrorDescription);
        }

        #endregion
    }
}
