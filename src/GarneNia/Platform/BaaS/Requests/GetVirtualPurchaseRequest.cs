/*
 * Fetches the virtual purchase definitions tagged with the game's IP name and hands them to the
 * economy settings. On success it finishes with a status key, and on failure with the SDK's error
 * description. Unlike the real-money request, it raises no event.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetVirtualPurchaseRequest : AbstractRequest
    {
        public GetVirtualPurchaseRequest() { }

        protected override void StartRequest()
        {
            GetVirtualPurchase();
        }

        private void GetVirtualPurchase()
        {
            StatusMessage = "BaaS.Status.RequestVirtualPurchaseDefinitions";

            var getVirtualPurchaseDefinitionsRequestDesc = new GetVirtualPurchaseDefinitionsRequestDesc();
            // The only tag is GameSettings' IPName, so the catalog query covers definitions
            // carrying that tag.
            getVirtualPurchaseDefinitionsRequestDesc.Tags = new System.Collections.Generic.List<string>() { GameSettings.Instance.IPName };

            var sdk = ChilliConnectManager.Sdk;
            sdk.Catalog.GetVirtualPurchaseDefinitions(getVirtualPurchaseDefinitionsRequestDesc,
                                           (GetVirtualPurchaseDefinitionsRequest request, GetVirtualPurchaseDefinitionsResponse response) =>
                                           {
                                               HandleVirtualPurchaseDefinitionsResponse(response);
                                           },
                                           (GetVirtualPurchaseDefinitionsRequest request, GetVirtualPurchaseDefinitionsError error) =>
                                           {
                                               HandleVirtualPurchaseDefinitionsError(error);
                                           });
        }

        private void HandleVirtualPurchaseDefinitionsResponse(GetVirtualPurchaseDefinitionsResponse response)
        {
            // The response's items are stored directly, and the request then finishes; nothing
            // else is chained from here.
            EconomySettings.Instance.SetVirtualPurchases(response.Items);

            FinishWithMessage("BaaS.Status.VirtualPurchaseDefinitionsReceived");
        }

        private void HandleVirtualPurchaseDefinitionsError(GetVirtualPurchaseDefinitionsError error)
        {
            var details = error.ErrorDescription;
            // Logged as an error and used unchanged as the failure message.
            UnityEngine.Debug.LogError(details);

            FinishWithError(details);
        }
    }
}
