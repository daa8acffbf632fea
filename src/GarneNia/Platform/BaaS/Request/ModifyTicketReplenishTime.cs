/*
 * Moves the tickets currency's replenish timestamp by a number of seconds, using a cloud script,
 * and then refreshes the player's state. One constructor derives the delta from the ads manager's
 * wait-time reduction, given in minutes, and the other takes the delta directly. StartRequest
 * sends the currency key, the delta and, if one was given, an episode item ID to the
 * MODIFY_CURRENCY_REPLENISH_TIME script. On success the request finishes, sends a tracking event
 * with the time left before the change, and chains an inventory reload (only with an episode item)
 * and a currency replenish request. On a script error it finishes with the error description.
 */
using System;
using System.Collections.Generic;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.BaaS.Request
{
    using NorleRel.BaaS.Request.Events;
    using BaaS.Requests;
    using Data;
    using elbeRo.EventSystems;
    using elbeRo.Singleton;
    using Player;
    using Platform.Ads;
    using Platform.ChilliConnect;

    public sealed class ModifyTicketReplenishTime : AbstractPlayerRequest
    {
        #region Properties

        /// <summary>
        /// Local currency key. It is resolved through EconomySettings only when the parameters are
        /// built.
        /// </summary>
        private string CurrencyKey { get; set; }
        private int DeltaSeconds { get; set; }
        private EpisodePlayerInventoryItem EpisodePlayerInventoryItem { get; set; }

        #endregion

        #region Constructors

        public ModifyTicketReplenishTime(IPlayer player, EpisodePlayerInventoryItem episodePlayerInventoryItem = null)
            : base(player)
        {
            this.CurrencyKey = GarneNia.Player.Currency.Tickets;
            // The minutes are negated and converted to seconds. For example, an
            // AdWaitTimeReductionInMinutes of 5 gives DeltaSeconds = -60 * 5 = -300.
            this.DeltaSeconds = -60 * AutoCreatedMonoBehaviourSingleton<AdsManager>.Instance.AdWaitTimeReductionInMinutes;
            this.EpisodePlayerInventoryItem = episodePlayerInventoryItem;
        }

        public ModifyTicketReplenishTime(IPlayer player, int deltaSeconds, EpisodePlayerInventoryItem episodePlayerInventoryItem = null)
            : base(player)
        {
            this.CurrencyKey = GarneNia.Player.Currency.Tickets;
            this.DeltaSeconds = deltaSeconds;
            this.EpisodePlayerInventoryItem = episodePlayerInventoryItem;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            ModifyCurrencyReplenishTime();
        }

        #endregion

        #region Private Functions

        private void ModifyCurrencyReplenishTime()
        {
            Dictionary<string, MultiTypeValue> parameters = new Dictionary<string, MultiTypeValue>();
            // The script receives the Key of the currency definition that GetCurrency returns, not
            // the local key itself.
            parameters.Add("Currency", EconomySettings.Instance.GetCurrency(this.CurrencyKey).Key);
            parameters.Add("DeltaSeconds", this.DeltaSeconds);
            // The same null check decides below whether the inventory is reloaded, so the
            // parameter and the reload always go together.
            if (EpisodePlayerInventoryItem != null)
            {
                parameters.Add("EpisodeItemID", this.EpisodePlayerInventoryItem.ItemID);
            }

            RunScriptRequestDesc runScriptRequest = new RunScriptRequestDesc("MODIFY_CURRENCY_REPLENISH_TIME");
            runScriptRequest.Params = parameters;
            ChilliConnectManager.Sdk.CloudCode.RunScript(
                runScriptRequest,
                (req, response) =>
                {
                    this.HandleModifyCurrencyReplenishTimeResponse(response);
                },
                (req, error) =>
                {
                    this.HandleModifyCurrencyReplenishTimeError(error);
                }
            );
        }

        #region Response Handlers

        private void HandleModifyCurrencyReplenishTimeResponse(RunScriptResponse response)
        {
            string successMessage = this.CurrencyKey + " replenish time modified successfully!";
            UnityEngine.Debug.Log(successMessage);
            // The request is finished first. The tracking event and the chained requests are
            // issued after this call.
            FinishWithMessage(successMessage);

            // Remaining time is measured from the locally stored timestamp, which this request
            // does not write. A timestamp 10 minutes ahead gives 00:10:00, and a timestamp already
            // past gives a negative span.
            TimeSpan oldReplenishTime = LocalPlayer.Instance.ReplenishTimeStamp - DateTime.Now;

            EventSystem.Instance.SendEvent<ModifyTicketReplenishTimeEvent>(trackingEvent =>
            {
                trackingEvent.OldReplenishTime = oldReplenishTime;
                trackingEvent.DeltaSeconds = this.DeltaSeconds;
            });

            if (EpisodePlayerInventoryItem != null)
            {
                // The inventory is reloaded only when an episode item was passed in, matching the
                // optional EpisodeItemID parameter.
                ContinueWith(new GetPlayerInventoryRequest(this.Player));
            }
            // Always chained, whether or not an episode item was given, so the ticket currency is
            // replenished after each successful change.
            ContinueWith(new ReplenishCurrencyRequest(this.Player, this.CurrencyKey));
        }

        private void HandleModifyCurrencyReplenishTimeError(RunScriptError error)
        {
            string errorMessage = error.ErrorDescription;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        #endregion

        #endregion
    }
}
