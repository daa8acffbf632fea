/*
 * Buys an episode with tickets by running the UNLOCK_EPISODE cloud script. The script gets the
 * episode's item key, the tickets currency key and the cost. On success the request queues a
 * currency balance refresh and then an inventory refresh for the player and finishes; on failure
 * it finishes with the error description.
 */
using ChilliConnect;
using SdkCore;
using GarneNia.Platform.ChilliConnect;
using System.Collections.Generic;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.Data;
using GarneNia.Player;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class UnlockEpisodeRequest : AbstractPlayerRequest
	{
		private EpisodeMetadata EpisodeMetadata { get; set; }

		public UnlockEpisodeRequest(IPlayer player, EpisodeMetadata episode) : base(player)
		{
			EpisodeMetadata = episode;
		}

		protected override void StartRequest()
		{
			UnlockEpisode();
		}

		public void UnlockEpisode()
		{
			var parameters = new Dictionary<string, MultiTypeValue>();
			parameters.Add("EpisodeItemKey", EpisodeMetadata.ItemKey);
			parameters.Add("TicketsCurrencyKey", EconomySettings.Instance.GetTicketsCurrencyKeyForChilli());
			parameters.Add("Costs", EpisodeMetadata.Cost);
			var unlockEpisodeRequest = new RunScriptRequestDesc("UNLOCK_EPISODE");
			unlockEpisodeRequest.Params = parameters;
			ChilliConnectManager.Sdk.CloudCode.RunScript(unlockEpisodeRequest,
				(request, response) =>
				{
					HandleUnlockEpisodeResponse(response);
				},
				(request, error) =>
				{
					HandleUnlockEpisodeError(error);
				});
		}
		
		/// <summary>
		/// The response body is not read: a successful script call alone counts as an unlock, and
		/// the two refresh requests bring the local balance and inventory in line with the server.
		/// </summary>
		private void HandleUnlockEpisodeResponse(RunScriptResponse response)
		{
			// refresh balance and inventory
			ContinueWith(new GetPlayerCurrencyBalanceRequest(Player));
			ContinueWith(new GetPlayerInventoryRequest(Player));
						
			var message = "Episode unlocked: " + EpisodeMetadata.Key;
				
			Debug.Log(message);
			FinishWithMessage(message);			
		}

		
		private void HandleUnlockEpisodeError(RunScriptError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);
		}
	}
}
