/*
 * Logs the player in with this device's identifier and platform name, with no fallback.
 * StartRequest records the attempt through ChilliConnectManager.AddLoginStep and sends the pair
 * through PlayerAccounts.LogInUsingMobileDeviceId. On success the manager is marked logged in and
 * given the ChilliConnect id and catalog version, and the step is recorded. On failure the
 * logged-in flag is cleared, the error code and description are recorded, and the request finishes
 * with an error.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using System.Text;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public class LoginPlayerUsingMobileDeviceIdRequest : AbstractRequest
    {
        public LoginPlayerUsingMobileDeviceIdRequest()
        {
        }

        protected override void StartRequest()
        {
            StatusMessage = "BaaS.Status.LoginUsingDeviceID";

            // The identifier is read once and used for both the step log and the request, so the
            // two always match.
            string uniqueDeviceId = SystemInfo.deviceUniqueIdentifier;
            string mobilePlatform = this.GetMobileIDPlatformName();

            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerUsingMobileDeviceIdRequest.RequestStart - " );
            loginStepBuilder.Append( uniqueDeviceId );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( mobilePlatform );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );
            
            LogInUsingMobileDeviceIdRequestDesc request = new LogInUsingMobileDeviceIdRequestDesc( uniqueDeviceId, mobilePlatform );
            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.PlayerAccounts.LogInUsingMobileDeviceId( request, ( LogInUsingMobileDeviceIdRequest mobileRequest, LogInUsingMobileDeviceIdResponse response ) =>
            {
                HandleLoginUsingDeviceIdSuccess( response );
            },
            ( LogInUsingMobileDeviceIdRequest mobileRequest, LogInUsingMobileDeviceIdError error ) =>
            {
                HandleLoginUsingDeviceIdError( error );
            } );
        }

        private void HandleLoginUsingDeviceIdSuccess( LogInUsingMobileDeviceIdResponse response )
        {
            // The id and catalog version are stored here. IsLoggedIn is set on success.
            ChilliConnectManager.IsLoggedIn = true;
            ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
            ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;
            
            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerUsingMobileDeviceIdRequest.RequestSuccess - " );
            loginStepBuilder.Append( response.ChilliConnectId );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            string message = "Player logged in " + response.ChilliConnectId;
            Debug.Log( message );

            FinishWithMessage( "BaaS.Status.PlayerLoggedIn" );
        }

        private void HandleLoginUsingDeviceIdError( LogInUsingMobileDeviceIdError error )
        {
            // Clearing the flag means a failed attempt cannot leave an earlier logged-in state in
            // place.
            ChilliConnectManager.IsLoggedIn = false;
            
            StringBuilder loginStepBuilder = new StringBuilder( "LoginPlayerUsingMobileDeviceIdRequest.RequestFailure - " );
            loginStepBuilder.Append( error.ErrorCode );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( error.ErrorDescription );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            string errorMessage = "An error occurred while logging in: " + error.ErrorDescription;
            Debug.Log( errorMessage );

            // Unlike LoginOrLinkPlayerWithMobileIdRequest, no create or link requests are chained
            // here; the request just finishes with an error.
            FinishWithError( errorMessage );
        }
    }
}
