/*
 * Resets a player's progress in one episode locally and charges one ticket for it. ResetEpisode
 * clears the player's episode record, queues a follow-up request that removes one Tickets unit
 * from the local player, broadcasts an EpisodeResetEvent and finishes, all without waiting for any
 * server reply.
 */
using System;
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Platform.Data;
using GarneNia.Player;
using GarneNia.StorySystem;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class ResetEpisodeRequest : AbstractPlayerRequest
	{
		private EpisodeMetadata Episode { get; set; }

		public ResetEpisodeRequest(IPlayer player, EpisodeMetadata episode) : base(player)
		{
			Episode = episode;
		}

		protected override void StartRequest()
		{
			ResetEpisode();
		}
		
		public void ResetEpisode()
		{
			var playerRecord = Episode.PlayerEpisodeRecord;
			// An episode with no player record has nothing to reset, so the request finishes with
			// a message and no ticket is charged.
			if (playerRecord == null)
			{
				FinishWithMessage("Episode has not been played yet.");
			}
			else
			{
				// The record is reset before the charge request is queued, so the local reset
				// stands whatever that follow-up request does.
				playerRecord.Reset();
				
				// charge tickets for reset story
				ContinueWith(new RemoveCurrencyBalanceRequest(LocalPlayer.Instance, GarneNia.Player.Currency.Tickets, 1));
				
				// The event goes out at once, before the queued ticket charge has run.
				EventSystem.Instance.SendEvent<EpisodeResetEvent>(@event =>
				{
					@event.Request = this;
					@event.Episode = Episode;
				});

				var message = "Episode reset: " + Episode.Key;
				
				Debug.Log(message);
				FinishWithMessage(message);				
			}
		}
		
		private void HandleResetEpisodeResponse(RunScriptResponse response)
		{
			var story = Episode.PlayerEpisodeRecord;
			var responseParams = response.Output.AsDictionary();
			if (responseParams != null && responseParams.ContainsKey("Episode"))
			{
				// sanity ok
				var episodeKey = responseParams.GetString("Episode");
				if (!string.IsNullOrEmpty(episodeKey) && episodeKey.Equals(Episode.Key))
				{
					story.Reset();
					
					// refresh balance and inventory
					ContinueWith(new GetPlayerCurrencyBalanceRequest(Player));
					ContinueWith(new GetPlayerInventoryRequest(Player));

					// Handle the successful response here
					EventSystem.Instance.SendEvent<EpisodeResetEvent>(@event =>
					{
						@event.Request = this;
						@event.Episode = Episode;
					});
					
					var message = "Episode reset: " + episodeKey;
				
					Debug.Log(message);
					FinishWithMessage(message);
				}
				else
				{
					var message = "The episode was not reset: " + Episode.Key;
					
					Debug.LogError(message);
					FinishWithError(message);
				}
			}
			else
			{
				var message = "The episode was not reset: " + Episode.Key;
				
				Debug.LogError(message);
				FinishWithError(message);
			}
		}
		
		private void HandleResetEpisodeError(RunScriptError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);
		}
	}
}
