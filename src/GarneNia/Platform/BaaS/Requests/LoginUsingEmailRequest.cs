/*
 * Logs a player in with email and password through the ChilliConnect PlayerAccounts API.
 * StartRequest sets a status string, records a login step that includes the email, and then issues
 * the call. On success the returned ChilliConnect ID, the logged-in flag and the catalog version
 * are stored on ChilliConnectManager, and the credentials are copied into the local player record.
 * On failure the logged-in flag is cleared. Both outcomes append a login step before finishing.
 */
using System.Text;

using UnityEngine;
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;

    public sealed class LoginUsingEmailRequest : AbstractRequest
    {
        #region Fields

        /// <summary>
        /// Kept from construction until the success handler copies it into the player record.
        /// </summary>
        private string email;
        private string password;

        #endregion

        #region Constructors

        public LoginUsingEmailRequest(string email, string password)
        {
            this.email = email;
            this.password = password;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            LoginUsingEmail();
        }

        #endregion

        #region Private Functions

        private void LoginUsingEmail()
        {
            StatusMessage = "BaaS.Status.LoginUsingEmail";

            // The login-step trail records the start of each attempt together with the email used.
            ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithEmailRequest.RequestStart - ").Append(this.email).ToString());
            LogInUsingEmailRequestDesc request = new LogInUsingEmailRequestDesc(this.email, this.password);
            var SDK = ChilliConnectManager.Sdk;
            SDK.PlayerAccounts.LogInUsingEmail(
                request,
                (reqq, response) => {
                    this.HandleLoginUsingEmailSuccess(response);
                },
                (reqq, error) => {
                    this.HandleLoginUsingEmailError(error);
                }
            );
        }
        
        private void HandleLoginUsingEmailSuccess(LogInUsingEmailResponse response)
        {
            ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
            ChilliConnectManager.IsLoggedIn = true;
            // The catalog version returned with the login is kept as the economy version.
            ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;

            // Credentials reach the local player record only after the server accepts them. A
            // failed login leaves the record unchanged.
            Player.LocalPlayer.Instance.Record.Email = this.email;
            Player.LocalPlayer.Instance.Record.Password = this.password;

            ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithEmailRequest.RequestSuccess - ").Append(response.ChilliConnectId).ToString());
            string loggedInMessage = "Player logged in";
            Debug.Log(loggedInMessage);
            // Finishes with the status string, not with the text that was logged.
            this.FinishWithMessage("BaaS.Status.PlayerLoggedIn");
        }

        private void HandleLoginUsingEmailError(LogInUsingEmailError error)
        {
            // Cleared on failure even if an earlier login had set it.
            ChilliConnectManager.IsLoggedIn = false;
            // The failure step records both the error code and the description, separated by " -
            // ".
            ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithEmailRequest.RequestFailure - ").Append(error.ErrorCode).Append(" - ").Append(error.ErrorDescription).ToString());
            string errorMessage = "An error occurred while logging in: " + error.ErrorDescription;
            Debug.Log(errorMessage);
            this.FinishWithError(errorMessage);
        }

        #endregion
    }
}
