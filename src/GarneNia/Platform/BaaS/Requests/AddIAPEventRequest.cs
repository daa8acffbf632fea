/*
 * Reports one in-app purchase to the ChilliConnect Metrics service as an IAP event built from an
 * item key, a local price and a local currency. The constructor only stores the three values.
 * StartRequest defers to AddEvent, which packs them into a request descriptor and submits it. The
 * SDK's success or error callback goes to a handler that logs and finishes the request.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    /// <summary>
    /// Add IAP event request.
    /// </summary>
    public sealed class AddIapEventRequest : AbstractRequest
    {
        //==================================================       
        #region Init

        public AddIapEventRequest(string item, float localCosts, string localCurrency)
        {
            this.item = item;
            this.localCosts = localCosts;
            this.localCurrency = localCurrency;
        }

        #endregion


        //==================================================       
        #region Fields
        private string item;
        private float localCosts;
        private string localCurrency;
        #endregion


        //==================================================
        #region Methods
     

        protected override void StartRequest()
        {
            this.AddEvent();
        }


        private void AddEvent() 
        {
            // The values are passed exactly as stored at construction and nothing here checks
            // them, so a null item or currency goes to the SDK unchanged.
            AddIapEventRequestDesc request = new AddIapEventRequestDesc(this.item, this.localCosts, this.localCurrency);
            

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;

            sdk.Metrics.AddIapEvent(request,
                delegate(global::ChilliConnect.AddIapEventRequest __request) 
                { 
                    HandleAddIapEventResponse();
                },
                delegate(global::ChilliConnect.AddIapEventRequest __request, AddIapEventError error)
                {
                    HandleIapAddEventError(error);
                });
        }

        private void HandleAddIapEventResponse() 
        {
            string message = "IAP Event Tracked.";

            Debug.Log(message);

            this.FinishWithMessage(message);
        }

        /// <summary>
        /// The server's error description becomes both the console error and the request's failure
        /// text.
        /// </summary>
        private void HandleIapAddEventError(AddIapEventError error)
        {
            string err = error.ErrorDescription;


            Debug.LogError(err);
            this.FinishWithError(err);

        }


        #endregion
    }
}
