/*
 * Removes a device push token from a push service on the server. On success it sets
 * NotificationsManager.IsDeviceTokenRegistered to false and broadcasts a
 * PushTokenUnregisteredEvent carrying the token and the service. On failure it finishes with the
 * error description and the flag keeps its value.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Notifications;
using UnityEngine;
using elbeRo.EventSystems;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class UnregisterPushTokenRequest : AbstractRequest
	{
        /// <summary>
        /// The service name and device token are passed unchanged to the SDK and echoed back in the
        /// success event.
        /// </summary>
        private string service, deviceToken;

		public UnregisterPushTokenRequest(string service, string deviceToken)
		{
			this.service = service;
			this.deviceToken = deviceToken;
		}

		protected override void StartRequest()
		{
			UnregisterPushToken();
		}
		
		public void UnregisterPushToken()
		{
			var sdk = ChilliConnectManager.Sdk;
			sdk.PushNotifications.UnregisterToken(service, deviceToken,
				// Success Callback
				(request) =>
				{
					HandleUnregisterTokenSuccess();
				},
				// Error Callback
				(request, error) =>
				{
					HandleUnregisterTokenError(error);
				});
		}
		
		private void HandleUnregisterTokenSuccess()
		{
			var message = "Unregister Push Token completed.";
			
			NotificationsManager.IsDeviceTokenRegistered = false;
			EventSystem.Instance.SendEvent<PushTokenUnregisteredEvent>(@event =>
			{
				@event.Request = this;
				@event.DeviceToken = deviceToken;
				@event.Service = service;
			});
						
			Debug.Log(message);
			FinishWithMessage(message);					
		}
		
		private void HandleUnregisterTokenError(UnregisterTokenError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);
		}
	}
}
