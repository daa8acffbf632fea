/*
 * Tries to log in with this device's identifier and, if that fails, builds a chain of requests
 * that leaves the player with an account linked to the device. Each stage is recorded through
 * ChilliConnectManager.AddLoginStep. On success the manager is marked logged in and receives the
 * ChilliConnect id and catalog version. On failure the next steps depend on whether the manager
 * already holds a ChilliConnectId. With one, the existing account is logged in and then linked to
 * the device; without one, a new player is created, logged in, linked and given a starting
 * inventory.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using System.Text;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public class LoginOrLinkPlayerWithMobileIdRequest : AbstractRequest
    {
        public LoginOrLinkPlayerWithMobileIdRequest()
        {
        }

        protected override void StartRequest()
        {
            StatusMessage = "BaaS.Status.LoginUsingDeviceID";

            string mobilePlatform = this.GetMobileIDPlatformName();

            StringBuilder loginStepBuilder = new StringBuilder( "LoginOrLinkPlayerWithMobileIdRequest.RequestStart - " );
            loginStepBuilder.Append( SystemInfo.deviceUniqueIdentifier );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( mobilePlatform );
            // The login step records the device identifier and platform name, so the step log
            // shows which pair was tried.
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            LogInUsingMobileDeviceIdRequestDesc request = new LogInUsingMobileDeviceIdRequestDesc( SystemInfo.deviceUniqueIdentifier, mobilePlatform );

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
            ChilliConnectManager.IsLoggedIn = true;
            ChilliConnectManager.ChilliConnectId = response.ChilliConnectId;
            ChilliConnectManager.ChilliConnectEconomyVersion = response.CatalogVersion;

            string message = "Player logged in " + response.ChilliConnectId;
            ChilliConnectManager.AddLoginStep( "LoginOrLinkPlayerWithMobileIdRequest.RequestSuccess " + message );
            Debug.Log( message );

            FinishWithMessage( "BaaS.Status.PlayerLoggedIn" );
        }

        private void HandleLoginUsingDeviceIdError( LogInUsingMobileDeviceIdError error )
        {
            StringBuilder loginStepBuilder = new StringBuilder( "LoginOrLinkPlayerWithMobileIdRequest.RequestFailure - " );
            loginStepBuilder.Append( error.ErrorCode );
            loginStepBuilder.Append( " - " );
            loginStepBuilder.Append( error.ErrorDescription );
            ChilliConnectManager.AddLoginStep( loginStepBuilder.ToString() );

            // A stored ChilliConnectId is reused: LoginPlayerRequest and then
            // LinkPlayerMobileDeviceIdRequest are chained, so the device is linked to that account
            // instead of a new player being made.
            if ( !string.IsNullOrEmpty( ChilliConnectManager.ChilliConnectId ) )
            {
                ContinueWith( new LoginPlayerRequest() )
                    .ContinueWith( new LinkPlayerMobileDeviceIdRequest() );

                Debug.Log( "Linking existing account to mobile ID: " + SystemInfo.deviceUniqueIdentifier + " " + ChilliConnectManager.ChilliConnectId );

                FinishWithMessage( "BaaS.Status.UsingExistingPlayer" );
            }
            else
            {
                // The order is create, log in, link, then starting inventory. The credential login
                // reads the id and secret held by ChilliConnectManager, so player creation is
                // placed ahead of it.
                ContinueWith( new CreatePlayerRequest() 
                    ).ContinueWith( new LoginPlayerRequest() )
                    .ContinueWith( new LinkPlayerMobileDeviceIdRequest() )
                    .ContinueWith( new CreatePlayerStartingInventoryRequest() );

                string message = "Player account not created for device, so creating player. " + error.ErrorDescription;
                Debug.Log( message );

                // In both branches this request finishes with a status key, not an error.
                FinishWithMessage( "BaaS.Status.CreatingNewPlayer" );
            }
        }
    }
}
