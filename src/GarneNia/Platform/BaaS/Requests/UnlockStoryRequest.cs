/*
 * Unlocks a story by running the UNLOCK_STORY cloud script with the story's item key, unless the
 * local inventory already holds that item. A story already owned finishes the request with a
 * message and sends nothing. Otherwise, success queues an inventory refresh and finishes, and
 * failure finishes with the error description.
 */
using ChilliConnect;
using SdkCore;
using GarneNia.Platform.ChilliConnect;
using System.Collections.Generic;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.Data;
using GarneNia.Player;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class UnlockStoryRequest : AbstractPlayerRequest
	{
		private StoryMetadata StoryMetadata { get; set; }

		public UnlockStoryRequest(IPlayer player, StoryMetadata story) : base(player)
		{
			StoryMetadata = story;
		}

		/// <summary>
		/// The check uses the inventory cached in EconomySettings, so it is only as current as the
		/// last inventory fetch.
		/// </summary>
		protected override void StartRequest()
		{
			// A little sanity check
			if (EconomySettings.Instance.GetPlayerInventoryItem<StoryPlayerInventoryItem>(StoryMetadata.ItemKey) 
			    != null)
			{
				var message = "Story already unlocked: " + StoryMetadata.Key;
				
				Debug.Log(message);
				FinishWithMessage(message);
			}
			else
			{
				var parameters = new Dictionary<string, MultiTypeValue>();
				parameters.Add("StoryItemKey", StoryMetadata.ItemKey);
				var unlockStoryRequest = new RunScriptRequestDesc("UNLOCK_STORY");
				unlockStoryRequest.Params = parameters;
				ChilliConnectManager.Sdk.CloudCode.RunScript(unlockStoryRequest,
					(request, response) =>
					{
						HandleUnlockStoryResponse(response);
					},
					(request, error) =>
					{
						HandleUnlockStoryError(error);
					});
			}
		}
		
		/// <summary>
		/// The response body is not read; the queued inventory fetch is what brings the new story
		/// into local data.
		/// </summary>
		private void HandleUnlockStoryResponse(RunScriptResponse response)
		{
			// refresh inventory
			ContinueWith(new GetPlayerInventoryRequest(Player));
			
			var message = "Story unlocked: " + StoryMetadata.Key;
				
			Debug.Log(message);
			FinishWithMessage(message);
		}
		
		private void HandleUnlockStoryError(RunScriptError error)
		{
			var error_ = error.ErrorDescription;
			
			Debug.LogError(error_);
			FinishWithError(error_);
		}
	}
}
