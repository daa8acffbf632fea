/*
 * Tells the ChilliConnect metrics service that the play session has ended, then finishes the
 * request from the result. The success handler logs and finishes with a message, and the error
 * handler logs the SDK's description as an error and fails with it.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class EndSessionRequest : AbstractRequest
    {
        public EndSessionRequest() { }

        protected override void StartRequest()
        {
            EndSession();
        }

        private void EndSession()
        {
            var sdk = ChilliConnectManager.Sdk;
            // The handlers are passed as method groups, so their signatures set the callback
            // shapes: no arguments on success, only the error on failure.
            sdk.Metrics.EndSession(HandleEndSessionResponse, HandleEndSessionError);
        }

        private void HandleEndSessionResponse()
        {
            string message = "Event Tracked.";
            UnityEngine.Debug.Log(message);
            FinishWithMessage(message);
        }

        private void HandleEndSessionError(EndSessionError error)
        {
            string details = error.ErrorDescription;
            UnityEngine.Debug.LogError(details);
            FinishWithError(details);
        }
    }
}
