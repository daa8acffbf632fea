/*
 * Registers a device push token for a given service with ChilliConnect PushNotifications. On
 * success NotificationsManager.IsDeviceTokenRegistered is set and a PushTokenRegisteredEvent
 * carrying this request, the token and the service is broadcast before the request finishes. On
 * failure the error description is logged and passed to FinishWithError.
 */
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    using BaaS.Requests.Events;
    using elbeRo.EventSystems;
    using elbeRo.Singleton;
    using Platform.ChilliConnect;
    using Platform.Notifications;

    public sealed class RegisterPushTokenRequest : AbstractRequest
    {
        #region Fields

        /// <summary>
        /// Service name passed to RegisterTokenRequestDesc. It is also echoed in the event and the
        /// log.
        /// </summary>
        private string service;
        private string deviceToken;

        #endregion

        #region Constructors

        public RegisterPushTokenRequest(string service, string deviceToken)
        {
            this.service = service;
            this.deviceToken = deviceToken;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            RegisterPushToken();
        }

        #endregion

        #region Public Functions

        public void RegisterPushToken()
        {
            RegisterTokenRequestDesc request = new RegisterTokenRequestDesc(service, deviceToken);
            // Unity's Debug.isDebugBuild is true in the editor and in development builds.
            // Overwrite is therefore set there and left false in release builds.
            request.Overwrite = Debug.isDebugBuild;

            ChilliConnectManager.Sdk.PushNotifications.RegisterToken(
                request,
                (r) =>
                {
                    this.HandleRegisterTokenSuccess();
                },
                (r, error) =>
                {
                    this.HandleRegisterTokenError(error);
                }
            );
        }

        #region Response Handlers

        private void HandleRegisterTokenSuccess()
        {
            // The shared flag is set before the event is sent, so listeners already see it as
            // true.
            NotificationsManager.IsDeviceTokenRegistered = true;
            EventSystem.Instance.SendEvent<PushTokenRegisteredEvent>(evt => {
                // Listeners receive the request itself along with the token and the service.
                evt.Request = this;
                evt.DeviceToken = deviceToken;
                evt.Service = service;
            });

            string successMessage = "Register Push Token completed";
            // The log line adds the service and the token. The finish message stays fixed.
            Debug.Log(successMessage + ": " + service + " " + deviceToken);
            FinishWithMessage(successMessage);
        }

        private void HandleRegisterTokenError(RegisterTokenError error)
        {
            string errorMessage = error.ErrorDescription;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        #endregion

        #endregion
    }
}
