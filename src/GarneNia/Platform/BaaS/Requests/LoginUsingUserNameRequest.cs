/*
 * Logs a player in with a user name and password through the ChilliConnect PlayerAccounts API.
 * StartRequest sets a status string, records a login step that includes the user name, and calls
 * LogInUsingUserName. On success the returned ChilliConnect ID, the logged-in flag and the catalog
 * version are stored on ChilliConnectManager. Unlike the email login, this request does not copy
 * the credentials into the local player record. On failure the logged-in flag is cleared. Both
 * outcomes add a login step and then finish.
 */
using System.Text;

using UnityEngine;
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;

    public sealed class LoginUsingUserNameRequest : AbstractRequest
        {
            #region Fields

            /// <summary>
            /// Sent as given to the SDK. No trimming or empty check is done here.
            /// </summary>
            private string userName;
            private string password;

            #endregion

            #region Constructors

            public LoginUsingUserNameRequest(string userName, string password)
            {
                this.userName = userName;
                this.password = password;
            }

            #endregion

            #region Override

            protected override void StartRequest()
            {
                LoginUsingUserName();
            }

            #endregion

            #region Private Functions

            private void LoginUsingUserName()
            {
                StatusMessage = "BaaS.Status.LoginUsingUserName";

                // The start step records the user name only. The password is never added to the
                // trail.
                ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithUserNameRequest.RequestStart - ").Append(this.userName).ToString());
                LogInUsingUserNameRequestDesc request = new LogInUsingUserNameRequestDesc(this.userName, this.password);
                var SDK = ChilliConnectManager.Sdk;
                SDK.PlayerAccounts.LogInUsingUserName(
                    request,
                    (reqq, response) => {
                        this.HandleLoginUsingUserNameSucsess(response);
                    },
                    (reqq, error) => {
                        this.HandleLoginUsingUserNameError(error);
                    }
                );
            }

            private void HandleLoginUsingUserNameSucsess(LogInUsingUserNameResponse response)
            {
                // These three values are shared state on ChilliConnectManager. A later login
                // overwrites them.
                ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
                ChilliConnectManager.IsLoggedIn = true;
                ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;
                ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithUserNameRequest.RequestSuccess - ").Append(response.ChilliConnectId).ToString());
                string loggedInMessage = "Player logged in";
                Debug.Log(loggedInMessage);
                // Finishes with the status string, while the plain text goes only to the log.
                this.FinishWithMessage("BaaS.Status.PlayerLoggedIn");
            }

            private void HandleLoginUsingUserNameError(LogInUsingUserNameError error)
            {
                // Resets the shared flag to false even if a previous login had succeeded.
                ChilliConnectManager.IsLoggedIn = false;
                // The failure step records the error code and the description for later
                // inspection.
                ChilliConnectManager.AddLoginStep(new StringBuilder("LoginPlayerWithUserNameRequest.RequestFailure - ").Append(error.ErrorCode).Append(" - ").Append(error.ErrorDescription).ToString());
                string errorMessage = "An error occurred while logging in: " + error.ErrorDescription;
                Debug.Log(errorMessage);
                this.FinishWithError(errorMessage);
            }

        #endregion
    }
}
