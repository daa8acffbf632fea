/*
 * Unlinks a mobile device ID from the player account through ChilliConnect PlayerAccounts. The
 * parameterless constructor uses this device's identifier and the platform name from
 * GetMobileIDPlatformName. The other constructor takes both values explicitly. Both the success
 * and the error path log a message and end with FinishWithMessage.
 */
using UnityEngine;
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;

    public class UnlinkPlayerMobileDeviceIdRequest : AbstractRequest
    {
        #region Fields
        /// <summary>
        /// Sent as given to UnlinkMobileDeviceId, together with the platform name.
        /// </summary>
        private string deviceId;
        private string platformName;
        #endregion

        #region Constructors
        public UnlinkPlayerMobileDeviceIdRequest()
        {
            // Unity's SystemInfo.deviceUniqueIdentifier gives this device's identifier.
            deviceId = SystemInfo.deviceUniqueIdentifier;
            platformName = this.GetMobileIDPlatformName();
        }

        /// <summary>
        /// Lets a caller unlink a device other than the current one.
        /// </summary>
        public UnlinkPlayerMobileDeviceIdRequest(string deviceId, string platformName)
        {
            this.deviceId = deviceId;
            this.platformName = platformName;
        }
        #endregion

        #region Override
        protected override void StartRequest()
        {
            // Unlike the other requests, the SDK call is made directly here instead of through a
            // private helper.
            ChilliConnectSdk SDK = ChilliConnectManager.Sdk;
            SDK.PlayerAccounts.UnlinkMobileDeviceId(deviceId, platformName, (req, response) =>
            {
                this.HandleUnlinkMobileDeviceIdSuccess(response);
            }, (req, error) =>
            {
                this.HandleUnlinkMobileDeviceIdError(error);
            });
        }
        #endregion

        #region Private Functions

        private void HandleUnlinkMobileDeviceIdSuccess(UnlinkMobileDeviceIdResponse response)
        {
            // The message includes the DeviceId returned in the response, not the one that was
            // sent.
            string successMessage = "Device unlinked successfully " + response.DeviceId;
            Debug.Log(successMessage);
            this.FinishWithMessage(successMessage);
        }

        private void HandleUnlinkMobileDeviceIdError(UnlinkMobileDeviceIdError error)
        {
            string errorMessage = "Failed to unlink device to account " + error.ErrorDescription;
            Debug.Log(errorMessage);
            this.FinishWithMessage(errorMessage);
        }

        #endregion
    }
}
