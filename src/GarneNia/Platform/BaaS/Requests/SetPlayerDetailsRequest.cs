/*
 * Updates the player's account details on the server and copies the result into the local player
 * record. The constructor's details are sent in one call. On success, the record takes the user
 * name, display name and email returned by the server, the password is copied from this request,
 * and a PlayerDetailsReceivedEvent carrying the email is broadcast before finishing.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class SetPlayerDetailsRequest : AbstractPlayerRequest
	{
		private string userName, email, password, displayName;
		
		public SetPlayerDetailsRequest(IPlayer player, string userName, string password, string email, string displayName) : base(player)
		{
			this.email = email;
			this.userName = userName;
			this.password = password;
			this.displayName = displayName;
		}

		protected override void StartRequest()
		{
			SetPlayerDetails();
		}

		void SetPlayerDetails()
		{
			StatusMessage = "Requesting Player Data";
			
			var request = new SetPlayerDetailsRequestDesc();
			
			request.UserName = this.userName;
			request.DisplayName = this.displayName;
			request.Email = this.email;
			request.Password = this.password;
			var sdk = ChilliConnectManager.Sdk;
			
			sdk.PlayerAccounts.SetPlayerDetails(request,
				// Success
				(r_request, response) =>
				{
					HandleSetPlayerDetailsResponse(response);
				},
				// Error
				(r_request, error) =>
				{
					HandleSetPlayerDetailsError(error);
				});
		}
		
		private void HandleSetPlayerDetailsResponse(SetPlayerDetailsResponse response)
		{
			var message = "Player details received";
			
			Debug.Log(message);
			
			// These values come from the response, not from the fields that were sent, so the
			// stored details are the server's version.
			Player.Record.SetPlayerDetails(response.UserName, response.DisplayName, response.Email);
			// The response supplies no password here; the value passed to this request is the one
			// stored.
			Player.Record.Password = password;

			// Handle the successful response here
            EventSystem.Instance.SendEvent<PlayerDetailsReceivedEvent>(@event =>
            {
                @event.Request = this;
                @event.Email = response.Email;
            });

            FinishWithMessage(message);
		}
		
		private void HandleSetPlayerDetailsError(SetPlayerDetailsError error)
		{
			var message = "An error occurred while setting the player details: " + error.ErrorDescription;
			
			Debug.LogError(message);
			FinishWithError(message);
		}
	}
}
