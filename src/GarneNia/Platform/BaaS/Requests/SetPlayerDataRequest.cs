/*
 * Saves the player's record to cloud data under the PLAYER_RECORD key. The record is serialized to
 * a string and sent as the attachment, while the value field carries only a fixed placeholder
 * text. Success and failure each finish the request with a matching message.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using elbeRo.Serialization;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class SetPlayerDataRequest : AbstractPlayerRequest
	{
		private const string playerRecordKey = "PLAYER_RECORD";
		
		public SetPlayerDataRequest(IPlayer player) : base(player)
		{
		}

		protected override void StartRequest()
		{
			SetPlayerData();
		}

		void SetPlayerData()
		{
			// The value string is fixed, so anything reading this key must take the data from the
			// attachment.
			var request = new SetPlayerDataRequestDesc(playerRecordKey, "SEE ATTACHMENT");
			
			// serialize player record as string
			var attachment = CustomSerializer.SerializeToString(Player.Record);
			// The record is serialized at send time, so later changes to Player.Record are not
			// included.
			request.Attachment = attachment;

			var sdk = ChilliConnectManager.Sdk;
			sdk.CloudData.SetPlayerData(request,
				// Success Callback
				(r_request, response) =>
				{
					HandleSetPlayerDataSuccess(response);
				},
				// Error Callback
				(r_request, error) =>
				{
					HandleSetPlayerDataError(error);
				});
		}
		
		private void HandleSetPlayerDataSuccess(SetPlayerDataResponse response)
		{
			var message = "Player data set successfully!";
			
			Debug.Log(message);
			FinishWithMessage(message);
		}
		
		private void HandleSetPlayerDataError(SetPlayerDataError error)
		{
			var message = "An error occurred while setting player data: " + error.ErrorDescription;

			Debug.Log(message);
			FinishWithError(message);
		}
	}
}
