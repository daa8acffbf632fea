/*
 * Attaches this device's identifier to the ChilliConnect account. StartRequest pairs
 * SystemInfo.deviceUniqueIdentifier with the platform name from GetMobileIDPlatformName and sends
 * them through PlayerAccounts.LinkMobileDeviceId. The success handler reports the linked DeviceID,
 * and the error handler reports the error description. Both log their text and finish through
 * FinishWithMessage.
 */
using ChilliConnect;
using GarneNia.Platform.ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public class LinkPlayerMobileDeviceIdRequest : AbstractRequest
    {
        public LinkPlayerMobileDeviceIdRequest()
        {
        }

        protected override void StartRequest()
        {
            string mobilePlatform = this.GetMobileIDPlatformName();

            // LoginPlayerUsingMobileDeviceIdRequest and LoginOrLinkPlayerWithMobileIdRequest log
            // in with this same identifier and platform-name pair, so all three must build it the
            // same way.
            LinkMobileDeviceIdRequestDesc request = new LinkMobileDeviceIdRequestDesc( SystemInfo.deviceUniqueIdentifier, mobilePlatform );

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;
            sdk.PlayerAccounts.LinkMobileDeviceId( request, ( LinkMobileDeviceIdRequest mobileRequest, LinkMobileDeviceIdResponse response ) =>
            {
                HandleLinkMobileDeviceIdSuccess( response );
            },
            ( LinkMobileDeviceIdRequest mobileRequest, LinkMobileDeviceIdError error ) =>
            {
                HandleLinkMobileDeviceIdError( error );
            } );
        }

        private void HandleLinkMobileDeviceIdSuccess( LinkMobileDeviceIdResponse response )
        {
            string message = "Device linked successfully " + response.DeviceID;
            Debug.Log( message );

            FinishWithMessage( message );
        }

        private void HandleLinkMobileDeviceIdError( LinkMobileDeviceIdError error )
        {
            string message = "Failed to link device to account " + error.ErrorDescription;
            Debug.Log( message );

            FinishWithMessage( message );
        }
    }
}
