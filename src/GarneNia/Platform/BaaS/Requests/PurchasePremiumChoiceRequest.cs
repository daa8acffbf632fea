/*
 * Buys a premium story choice by running the PURCHASE_PREMIUM_CHOICE cloud script with the choice
 * key and the ChilliConnect keys for gems and tickets. Both constructors reduce their input to its
 * Key. A response counts as success only if the script output holds a "Choice" entry equal to the
 * requested key. On success the purchase is tracked, an inventory reload and then a currency
 * balance reload are chained, and the request finishes. Any other output, including null or
 * missing output, finishes with an error, as does a script error.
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
    using Tracking;

    public sealed class PurchasePremiumChoiceRequest : AbstractPlayerRequest
    {
        #region Fields

        /// <summary>
        /// The only state kept. It is sent to the script and also used to check the script's
        /// answer.
        /// </summary>
        private string premiumChoiceMetadataKey;

        #endregion

        #region Constructors

        public PurchasePremiumChoiceRequest(IPlayer player, IPremiumChoice choice)
            : base(player)
        {
            // The choice is dereferenced at once, so a null choice throws during construction.
            this.premiumChoiceMetadataKey = choice.Key;
        }

        public PurchasePremiumChoiceRequest(IPlayer player, PremiumChoiceMetadata choiceMetadata)
            : base(player)
        {
            this.premiumChoiceMetadataKey = choiceMetadata.Key;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            PurchasePremiumChoice();
        }

        #endregion

        #region Public Functions

        public void PurchasePremiumChoice()
        {
            Dictionary<string, MultiTypeValue> parameters = new Dictionary<string, MultiTypeValue>();
            parameters.Add("Choice", this.premiumChoiceMetadataKey);
            // Both currency keys are always sent. The request itself does not pick which currency
            // is spent.
            parameters.Add("GemCurrencyKey", EconomySettings.Instance.GetGemsCurrencyKeyForChilli());
            parameters.Add("TicketCurrencyKey", EconomySettings.Instance.GetTicketsCurrencyKeyForChilli());

            RunScriptRequestDesc runScriptRequest = new RunScriptRequestDesc("PURCHASE_PREMIUM_CHOICE");
            runScriptRequest.Params = parameters;
            ChilliConnectManager.Sdk.CloudCode.RunScript(
                runScriptRequest,
                (req, response) =>
                {
                    this.HandlePurchasePremiumChoiceResponse(response);
                },
                (req, error) =>
                {
                    this.HandlePurchasePremiumError(error);
                }
            );
        }

        #region Response Handlers

        private void HandlePurchasePremiumChoiceResponse(RunScriptResponse response)
        {
            // AsDictionary may yield null. That case falls through to the error path below.
            MultiTypeDictionary output = response.Output.AsDictionary();
            if (output != null && output.ContainsKey("Choice"))
            {
                // Check back with the Response to make sure it is the right one
                string purchasedUpgradeName = output.GetString("Choice");
                // The comparison is exact and case-sensitive. A request for "A" answered with "a"
                // or "B" finishes with an error.
                if (!string.IsNullOrEmpty(purchasedUpgradeName) && purchasedUpgradeName.Equals(this.premiumChoiceMetadataKey))
                {
                    TrackingManager.AddPremiumChoicePurchasedEvent(this.premiumChoiceMetadataKey);
                    // The balance request is chained onto the object that ContinueWith returns for
                    // the inventory request, rather than directly onto this request.
                    ContinueWith(new GetPlayerInventoryRequest(this.Player)).ContinueWith(new GetPlayerCurrencyBalanceRequest(this.Player));

                    string successMessage = "Premium choice purchased: " + this.premiumChoiceMetadataKey;
                    Debug.Log(successMessage);
                    FinishWithMessage(successMessage);
                    return;
                }
            }

            // Reached when the output is missing, has no "Choice", holds an empty value, or names
            // a different choice.
            string errorMessage = "The premium choice was not purchased: " + this.premiumChoiceMetadataKey;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        private void HandlePurchasePremiumError(RunScriptError error)
        {
            string errorMessage = error.ErrorDescription;
            UnityEngine.Debug.LogError(errorMessage);
            FinishWithError(errorMessage);
        }

        #endregion

        #endregion
    }
}
