/*
 * Refreshes the player's metrics session through ChilliConnect. It takes no input and finishes
 * with a fixed message on success or with the SDK's error description on failure.
 */
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;

    public sealed class RefreshSessionRequest : AbstractRequest
    {
        #region Constructors

        /// <summary>
        /// No parameters are needed, since the call uses only the shared SDK.
        /// </summary>
        public RefreshSessionRequest()
        {
            
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            RefreshSession();
        }

        #endregion

        #region Private Functions

        private void RefreshSession()
        {
            ChilliConnectSdk SDK = ChilliConnectManager.Sdk;
            // The success callback gets no response object, so there is nothing to read back.
            SDK.Metrics.RefreshSession(
                () =>
                {
                    HandleRefreshSessionResponse();
                },
                (error) =>
                {
                    HandleRefreshSessionError(error);
                }
            );
        }
        
        private void HandleRefreshSessionResponse()
        {
            string successMessage = "Session Refreshed";
            Debug.Log(successMessage);
            FinishWithMessage(successMessage);
        }

        private void HandleRefreshSessionError(RefreshSessionError error)
        {
            string errorMessage = error.ErrorDescription;
            UnityEngine.Debug.LogError(errorMessage);
            // The error description is both logged at error level and used as the finish error.
            FinishWithError(errorMessage);
        }

        #endregion
    }
}
