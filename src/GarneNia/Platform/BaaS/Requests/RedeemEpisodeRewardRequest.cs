/*
 * Redeems a gem reward for an episode item by running the REDEEM_EPISODE_REWARD cloud script with
 * the item ID, the gems currency key and the amount. The constructor keeps only the item's ID and
 * the amount. The response is accepted only when the script echoes an "EpisodeItemID" equal to the
 * requested one. In that case a currency balance reload and an inventory reload are both chained
 * on this request, and the request finishes with a message. Any other output, or a script error,
 * finishes with an error.
 */
using System.Collections.Generic;
using ChilliConnect;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;
    using Player;
    using StorySystem.Choices;
    using Data;

    public sealed class RedeemEpisodeRewardRequest : AbstractPlayerRequest
    {
        #region Properties

        /// <summary>
        /// Copied from the inventory item at construction, so later changes to that item have no
        /// effect here.
        /// </summary>
        private string ItemID { get; set; }
        private int RewardAmount { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The item is dereferenced immediately, so passing null throws during construction.
        /// </summary>
        public RedeemEpisodeRewardRequest(IPlayer player, EpisodePlayerInventoryItem episodePlayerInventoryItem, int awardAmount)
            : base(player)
        {
            this.ItemID = episodePlayerInventoryItem.ItemID;
            // The awardAmount parameter is stored as RewardAmount and sent to the script without a
            // range check.
            this.RewardAmount = awardAmount;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            RedeemEpisodeReward();
        }

        #endregion

        #region Public Functions

        public void RedeemEpisodeReward()
        {
            Dictionary<string, MultiTypeValue> parameters = new Dictionary<string, MultiTypeValue>();
            parameters.Add("EpisodeItemID", this.ItemID);
            parameters.Add("GemsCurrencyKey", EconomySettings.Instance.GetGemsCurrencyKeyForChilli());
            parameters.Add("RewardAmount", this.RewardAmount);

            RunScriptRequestDesc runScriptRequest = new RunScriptRequestDesc("REDEEM_EPISODE_REWARD");
            runScriptRequest.Params = parameters;
            ChilliConnectManager.Sdk.CloudCode.RunScript(
                runScriptRequest,
                (req, response) =>
                {
                    this.HandleRedeemEpisodeRewardResponse(response);
                },
                (req, error) =>
                {
                    this.HandleRedeemEpisodeRewardError(error);
                }
            );
        }

        #region Response Handlers

        private void HandleRedeemEpisodeRewardResponse(RunScriptResponse response)
        {
            MultiTypeDictionary output = response.Output.AsDictionary();
            // Null output or a missing key skips straight to the error path.
            if (output != null && output.ContainsKey("EpisodeItemID"))
            {
                string episodeItemId = output.GetString("EpisodeItemID");
                // An exact string match is required. If "ep1" was requested and the output holds
                // "ep2", the request fails.
                if (!string.IsNullOrEmpty(episodeItemId) && episodeItemId == this.ItemID)
                {
                    // Both reloads are chained directly on this request, the balance first and
                    // then the inventory.
                    ContinueWith(new GetPlayerCurrencyBalanceRequest(this.Player));
                    ContinueWith(new GetPlayerInventoryRequest(this.Player));

                    string successMessage = "Episode reward redeemed: " + this.ItemID;
                    Debug.Log(successMessage);
                    FinishWithMessage(successMessage);
                    return;
                }
            }

            // The error names the requested item ID, not whatever the script returned.
            string errorMessage = "The episode reward was not redeemed: " + this.ItemID;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        private void HandleRedeemEpisodeRewardError(RunScriptError error)
        {
            string errorMessage = error.ErrorDescription;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        #endregion

        #endregion
    }
}
