/*
 * Logs the player in to ChilliConnect with the current Facebook session. The Facebook SDK is
 * initialised first if needed. HandleFacebookInitializedEvent then either sends the access token
 * through PlayerAccounts.LogInUsingFacebook or, when no Facebook session exists, finishes with an
 * error. A response counts as success only if it is non-null and carries a Facebook id; the
 * manager then receives the ChilliConnect id, the linked and logged-in flags and the catalog
 * version. Server errors clear the linked flag and store the error code in ErrorCode before
 * finishing with an error.
 */
using ChilliConnect;
using Facebook.Unity;
using GarneNia.Platform.ChilliConnect;
using System.Text;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class LoginPlayerWithFacebookRequest : AbstractRequest
    {
        public LoginPlayerWithFacebookRequest()
        {
        }

        protected override void StartRequest()
        {
            LoginPlayerWithFacebook();
        }

        /// <summary>
        /// Only HandleChilliConnectFBLoginFailed sets this. The other two failure paths finish with
        /// an error while it keeps its default value.
        /// </summary>
        public LogInUsingFacebookError.Error ErrorCode
        {
            get;
            private set;
        }

        private void LoginPlayerWithFacebook()
        {
            if ( FB.IsInitialized == false )
            {
                FB.Init( () =>
                {
                    FB.ActivateApp();
                    HandleFacebookInitializedEvent();
                } );
            }
            else
            {
                HandleFacebookInitializedEvent();
            }
        }

        private void HandleFacebookInitializedEvent()
        {
            // The token below is read only when FB.IsLoggedIn is true, so CurrentAccessToken is
            // expected to exist on this path.
            if ( FB.IsLoggedIn )
            {
                StatusMessage = "BaaS.Status.ConnectingToFacebook";
                ChilliConnectManager.AddLoginStep( "LoginPlayerWithFacebookRequest.RequestStart" );

                var accessToken = AccessToken.CurrentAccessToken.TokenString;
                LogInUsingFacebookRequestDesc request = new LogInUsingFacebookRequestDesc( accessToken );

                ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
                sdk.PlayerAccounts.LogInUsingFacebook( request,
                    ( LogInUsingFacebookRequest req, LogInUsingFacebookResponse response ) =>
                    {
                        HandleChilliConnectFBLoggedIn( response );
                    },
                    ( LogInUsingFacebookRequest req, LogInUsingFacebookError error ) =>
                    {
                        HandleChilliConnectFBLoginFailed( error );
                    } );
            }
            else
            {
                FinishWithError( "Facebook not logged in." );
            }
        }

        private void HandleChilliConnectFBLoggedIn( LogInUsingFacebookResponse response )
        {
            // Example: a response whose FacebookId is null or empty goes to the else branch even
            // though the SDK reported success, and nothing in ChilliConnectManager changes there.
            if ( response != null && string.IsNullOrEmpty( response.FacebookId ) == false )
            {
                ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
                ChilliConnectManager.IsLinkedToFacebook = true;
                ChilliConnectManager.IsLoggedIn = true;
                ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;

                string message = "ChilliConnect logged in with FB account for " + response.FacebookName;

                StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerWithFacebookRequest.RequestSuccess - " );
                loginStepBuilder.Append( response.ChilliConnectId );
                loginStepBuilder.Append( " - " );
                loginStepBuilder.Append( message );
                ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

                Debug.Log( message );

                FinishWithMessage( "BaaS.Status.ConnectedToFacebook" );
            }
            else
            {
                string message = "ChilliConnect logged in with FB account failed";

                ChilliConnectManager.AddLoginStep( "LoginPlayerWithFacebookRequest.RequestFailure" );

                // This path finishes with an error, so the credential fallback is triggered from
                // here.
                FinishWithError( message );
            }
        }

        private void HandleChilliConnectFBLoginFailed( LogInUsingFacebookError error )
        {
            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerWithFacebookRequest.RequestFailure - " );
            loginStepBuilder.Append( error.ErrorCode );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( error.ErrorDescription );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            // The linked flag is cleared on every server-side failure, so later reads of
            // IsLinkedToFacebook report the account as not linked.
            ChilliConnectManager.IsLinkedToFacebook = false;

            ErrorCode = error.ErrorCode;

            FinishWithError( error.ErrorDescription );
        }
    }
}
