/*
 * Opens a metrics session for the stored ChilliConnect id, tagged with the app's version. On
 * success it sets ChilliConnectManager.SessionStarted and broadcasts a SessionStartedEvent before
 * finishing. On failure it finishes with the error description and leaves the flag unchanged.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class StartSessionRequest : AbstractRequest
	{
		public StartSessionRequest()
		{
		}

		protected override void StartRequest()
		{
			StartTrackingSession();
		}

		void StartTrackingSession()
		{
			var sdk = ChilliConnectManager.Sdk;
			// ChilliConnectId is read from player prefs, with the last assigned in-memory value as
			// the fallback.
			var request = new StartSessionRequestDesc(ChilliConnectManager.ChilliConnectId);
			request.AppVersion = Application.version;
			sdk.Metrics.StartSession(request,
				// Success (Server has responded)
				r_request =>
				{
					HandleStartSessionResponse();
				},
				// Failure (Something has gone wrong)
				(r_request, error) =>
				{
					HandleStartSessionError(error);
				});
		}
		
		private void HandleStartSessionResponse()
		{
			var message = "Session Refreshed";
			
			Debug.Log(message);
			ChilliConnectManager.SessionStarted = true;
			EventSystem.Instance.SendEvent<SessionStartedEvent>();
			FinishWithMessage(message);
		}
		
		private void HandleStartSessionError(StartSessionError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);
		}
	}
}
