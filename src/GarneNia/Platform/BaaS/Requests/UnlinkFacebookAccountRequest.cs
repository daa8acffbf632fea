/*
 * Removes the Facebook link from the current ChilliConnect account. On success it clears
 * ChilliConnectManager.IsLinkedToFacebook and broadcasts a FacebookLinkChangedEvent with
 * IsFacebookLinked false. On failure the request finishes with the error description and the flag
 * keeps its value.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public class UnlinkFacebookAccountRequest : AbstractRequest
	{
		public UnlinkFacebookAccountRequest()
		{
			
		}
		
		protected override void StartRequest()
		{
			UnlinkFacebookAccount();
		}

		public void UnlinkFacebookAccount()
		{
			var sdk = ChilliConnectManager.Sdk;
			// The handlers are passed as method groups, so their signatures must match the SDK's
			// callback types.
			sdk.PlayerAccounts.UnlinkFacebookAccount(
				HandleUnlinkFacebookAccountSuccess,
				HandleUnlinkFacebookAccountError);
		}

		private void HandleUnlinkFacebookAccountSuccess(UnlinkFacebookAccountResponse respronse)
		{
			ChilliConnectManager.IsLinkedToFacebook = false;
			EventSystem.Instance.SendEvent<FacebookLinkChangedEvent>(@event =>
			{
				@event.Request = this;
				@event.IsFacebookLinked = false;
			});
			var message = "Facebook account is now unlinked from chilli connect account.";
			
			Debug.Log(message);
			FinishWithMessage(message);
		}

		private void HandleUnlinkFacebookAccountError(UnlinkFacebookAccountError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);			
		}
	}
}
