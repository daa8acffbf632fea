/*
 * Logs the player in with the ChilliConnect id and secret already held by ChilliConnectManager.
 * The attempt is recorded as a login step that includes the id but only whether the secret is
 * empty. Both values then go to PlayerAccounts.LogInUsingChilliConnect along with the two handler
 * methods. Success sets the logged-in flag and catalog version and finishes with a status key.
 * Failure clears the flag, records the error code and description, and finishes with an error.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using System.Text;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class LoginPlayerWithChilliConnectRequest : AbstractRequest
    {
        public LoginPlayerWithChilliConnectRequest()
        {
        }

        protected override void StartRequest()
        {
            LoginPlayerUsingChilliConnect();
        }

        private void LoginPlayerUsingChilliConnect()
        {
            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerWithChilliConnectRequest.RequestStart - " );
            loginStepBuilder.Append( ChilliConnectManager.ChilliConnectId );
            loginStepBuilder.Append( " - Chilli Connect Secret empty? " );
            // Only a true/false for the secret goes into the step log, so the secret itself never
            // appears there.
            loginStepBuilder.Append( string.IsNullOrEmpty(ChilliConnectManager.ChilliConnectSecret) );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            var request = new LogInUsingChilliConnectRequestDesc( ChilliConnectManager.ChilliConnectId, ChilliConnectManager.ChilliConnectSecret );
            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;

            sdk.PlayerAccounts.LogInUsingChilliConnect( request, LogInPlayerUsingChilliConnectRequestSuccess, LogInPlayerUsingChilliConnectRequestError );
        }

        private void LogInPlayerUsingChilliConnectRequestSuccess( LogInUsingChilliConnectRequest request, LogInUsingChilliConnectResponse response )
        {
            ChilliConnectManager.IsLoggedIn = true;
            // ChilliConnectId is left unchanged on success, since the login used the value already
            // stored.
            ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;
            ChilliConnectManager.AddLoginStep( "LoginPlayerWithChilliConnectRequest.RequestSuccess" );

            Debug.Log( "Player logged in." );

            FinishWithMessage( "BaaS.Status.PlayerLoggedIn" );
        }

        private void LogInPlayerUsingChilliConnectRequestError( LogInUsingChilliConnectRequest request, LogInUsingChilliConnectError error )
        {
            ChilliConnectManager.IsLoggedIn = false;

            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerWithChilliConnectRequest.RequestFailure - " );
            loginStepBuilder.Append( error.ErrorCode );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( error.ErrorDescription );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            string errorMessage = "An error occurred while logging in: " + error.ErrorDescription;
            Debug.Log( errorMessage );

            FinishWithError( errorMessage );
        }
    }
}
