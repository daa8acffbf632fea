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
    /// Get Currency Definitions Request.
    /// </summary>
    public sealed class GetCurrencyDefinitionsRequest : AbstractRequest
    {

        #region Methods

        protected override void StartRequest()
        {
            this.RequestCurrencyDefinitions();
        }


        /// <summary>
        /// Requests the list of currency definitions tagged with the game's IP name from the catalog.
        /// </summary>
        private void RequestCurrencyDefinitions()
        {
            this.StatusMessage = "BaaS.Status.RequestCurrencyDefinitions";
            GetCurrencyDefinitionsRequestDesc request = new GetCurrencyDefinitionsRequestDesc();
            // Only currency definitions tagged with the game's IP name are requested.
            request.Tags = new List<string> { GameSettings.Instance.IPName };
            ChilliConnectManager.Sdk.Catalog.GetCurrencyDefinitions(
                request,
                delegate(global::ChilliConnect.GetCurrencyDefinitionsRequest __request, GetCurrencyDefinitionsResponse response)
                {
                    this.HandleCurrencyDefinitionsResponse(response);
                },
                delegate(global::ChilliConnect.GetCurrencyDefinitionsRequest __request, GetCurrencyDefinitionsError error)
                {
                    this.HandleCurrencyDefinitionsError(error);
                });
        }


        /// <summary>
        /// Sets the received currency definitions into the EconomySettings singleton class.
        /// </summary>
        /// <param name="response">Response.</param>
        private void HandleCurrencyDefinitionsResponse(GetCurrencyDefinitionsResponse response) 
        {
            // Replaces the stored currencies with this response in one call; no paging is done.
            EconomySettings.Instance.SetCurrencies(response.Items);

            this.FinishWithMessage("BaaS.Status.CurrencyDefinitionsReceived");
        }


        /// <summary>
        /// Handles the get currency definitions error.
        /// </summary>
        /// <param name="error">Error.</param>
        private void HandleCurrencyDefinitionsError(GetCurrencyDefinitionsError error)
        {
            Debug.LogError(error.ErrorDescription);

            this.FinishWithError(error.ErrorDescription);
        }

        #endregion
    }
}
