/*
 * Creates a new player account on ChilliConnect and stores the returned id and secret on
 * ChilliConnectManager. CreateAndLoginPlayer records a login step and sends the create call with
 * two method callbacks. On success the credentials are stored, a step is logged and the request
 * finishes. On failure a step with the code and description is logged, the request fails and a
 * localized heavy-traffic box shows the error code.
 */
using System.Text;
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
    /// Create Player Request.
    /// </summary>
    public sealed class CreatePlayerRequest : AbstractRequest
    {
        //==================================================       
        #region Methods

        #region Overrides

        protected override void StartRequest()
        {
            this.CreateAndLoginPlayer();
        }

        #endregion


        /// <summary>
        /// Creates the and login player using the BaaS server.
        /// </summary>
        private void CreateAndLoginPlayer()
        {
            this.StatusMessage = "BaaS.Status.CreatingNewPlayer";
            ChilliConnectManager.AddLoginStep("CreatePlayerRequest.RequestStart");

            CreatePlayerRequestDesc request = new CreatePlayerRequestDesc();
            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            // The handlers are passed as method groups, so their parameter lists must match the
            // SDK's delegate types exactly.
            sdk.PlayerAccounts.CreatePlayer(request, this.HandleCreatePlayerSuccess, this.HandleCreatePlayerError);
        }


        /// <summary>
        /// Handles a create player successful event.
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="response">Response.</param>
        private void HandleCreatePlayerSuccess(global::ChilliConnect.CreatePlayerRequest request, CreatePlayerResponse response)
        {
            // The id and secret are stored before the log message is built, so the message reads
            // the new id back from the manager.
            ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
            ChilliConnectManager.ChilliConnectSecret = response.ChilliConnectSecret;

            string message = $"Player created with ChilliConnectId: {ChilliConnectManager.ChilliConnectId}";
            ChilliConnectManager.AddLoginStep("CreatePlayerRequest.RequestSuccess " + message);

            Debug.Log(message);
            this.FinishWithMessage(message);
        }

        /// <summary>
        /// Handles a create player error event.
        /// </summary>
        /// <param name="request">Request.</param>
        /// <param name="error">Error.</param>
        private void HandleCreatePlayerError(global::ChilliConnect.CreatePlayerRequest request, CreatePlayerError error)
        {
            // Builds the login-step entry from the fixed prefix, the error code, a dash separator
            // and the description.
            StringBuilder statusMessage = new StringBuilder("CreatePlayerRequest.RequestFailure - ");
            statusMessage.Append(error.ErrorCode);
            statusMessage.Append(" - ");
            statusMessage.Append(error.ErrorDescription);

            ChilliConnectManager.AddLoginStep(statusMessage.ToString());

            string message = "An error occurred while creating a new player: " + error.ErrorDescription;

            Debug.Log(message);
            this.FinishWithError(message);
            // The dialog opens after the request has already failed. Its body is the localized
            // heavy-traffic text followed by the code in parentheses, for example " (Error Code:
            // 42)".
            StringBuilder messageString = new StringBuilder("Baas.Status.ServerHeavyTraffic".GetLocalized());
            messageString.Append(" (Error Code: ");
            messageString.Append(error.ErrorCode);
            messageString.Append(')');
            MessageUtility.ShowMessageBox("Heavy Traffic", messageString.ToString());
        }

        #endregion
    }
}
