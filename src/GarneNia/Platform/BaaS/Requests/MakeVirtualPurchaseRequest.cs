/*
 * Performs a catalog virtual purchase by its key through Economy.MakeVirtualPurchase. On success a
 * MakeVirtualPurchaseEvent carrying the full SDK response is broadcast before the request
 * finishes. On error the description is logged at error level and used as the finish error. No
 * player state is refreshed here.
 */
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.BaaS.Requests.Events;
    using Platform.ChilliConnect;
    using elbeRo.EventSystems;
    using elbeRo.Singleton;

    public sealed class MakeVirtualPurchaseRequest : AbstractRequest
    {
        #region Fields

        /// <summary>
        /// Catalog key of the purchase, passed unchanged to the SDK.
        /// </summary>
        private string key;

        #endregion

        #region Constructors

        public MakeVirtualPurchaseRequest(string key)
        {
            this.key = key;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            MakeVirtualPurchase();
        }

        #endregion

        #region Private Functions

        private void MakeVirtualPurchase()
        {
            StatusMessage = "Make Virtual Purchase";
            MakeVirtualPurchaseRequestDesc request = new MakeVirtualPurchaseRequestDesc(key);
            var SDK = ChilliConnectManager.Sdk;
            SDK.Economy.MakeVirtualPurchase(
                request,
                (reqq, response) =>
                {
                    HandleMakeVirtualPurchaseResponse(response);
                },
                (reqq, error) =>
                {
                    HandleMakeVirtualPurchaseError(error);
                }
            );
        }

        #region Response Handlers

        private void HandleMakeVirtualPurchaseResponse(MakeVirtualPurchaseResponse response)
        {
            // Listeners get the raw response, so they read the result themselves. The event is
            // sent before FinishWithMessage.
            EventSystem.Instance.SendEvent<MakeVirtualPurchaseEvent>(e =>
            {
                e.Response = response;
            });

            FinishWithMessage("Virtual purchase finished.");
        }

        private void HandleMakeVirtualPurchaseError(MakeVirtualPurchaseError error)
        {
            // The error description is both logged and passed to FinishWithError.
            Debug.LogError(error.ErrorDescription);
            FinishWithError(error.ErrorDescription);
        }

        #endregion

        #endregion
    }
}
