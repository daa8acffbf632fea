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
    /// Get inventory definitions request.
    /// </summary>
    public sealed class GetInventoryDefinitionsRequest : AbstractRequest
    {
        //==================================================       
        #region Init

        public GetInventoryDefinitionsRequest(int page = 1)
        {
            // Pages start at 1. Only page 1 clears the existing items, so later pages build on
            // earlier ones.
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
            this.RequestInventoryDefinitions();
        }


        /// <summary>
        /// Requests a page of inventory definitions from the catalog.
        /// </summary>
        private void RequestInventoryDefinitions()
        {
            if (this.Page == 1)
            {
                // Inventory content should only be reset when fetching the first page from a request.
                EconomySettings.Instance.ClearInventoryItems();
            }

            Debug.Log("Requesting meta definitions.");

            this.StatusMessage = "BaaS.Status.RequestingMetaDefinitions";

            GetInventoryDefinitionsRequestDesc request=new GetInventoryDefinitionsRequestDesc();
            request.Page = this.Page;

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetInventoryDefinitions(
                request,
                delegate(global::ChilliConnect.GetInventoryDefinitionsRequest __request, GetInventoryDefinitionsResponse response)
                {
                    this.HandleInventoryDefinitionsResponse(response);
                },
                delegate(global::ChilliConnect.GetInventoryDefinitionsRequest __request, GetInventoryDefinitionsError error)
                {
                    this.HandleInventoryDefinitionsError(error);
                });
        }


        /// <summary>
        /// Adds the received inventory definitions to the EconomySettings singleton class
        /// and requests the next page when more remain.
        /// </summary>
        /// <param name="response">Response.</param>
        private void HandleInventoryDefinitionsResponse(GetInventoryDefinitionsResponse response) 
        {
            // Save inventory items already retrieved from other requests and then retrieve more items not yet added to the catalog.
            EconomySettings.Instance.AddInventoryItems(response.Items);

            // Queues the next page while more items remain. For example, Total 45 with PageSize 20
            // fetches pages 1, 2 and 3, because 45 > 40 after page 2.
            if (response.Total > response.Page * response.PageSize)
            {
                // The next page is queued before this request finishes, so it runs as a follow-up.
                this.ContinueWith(new GetInventoryDefinitionsRequest(this.Page + 1));
            }

            string message = "Inventory definitions request successful. Inventory definitions received!";

            Debug.Log(message);
            
            //Next Login Request Step
            this.FinishWithMessage(message);
        }


        /// <summary>
        /// Handles the inventory definitions error.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandleInventoryDefinitionsError(GetInventoryDefinitionsError error)
        {
            Debug.LogError(error.ErrorDescription);

            this.FinishWithError(error.ErrorDescription);
        }

        #endregion
    }
}
