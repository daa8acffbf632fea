/*
 * Asks a cloud script to regenerate one currency for a player, then reports when the next
 * regeneration is due. StartRequest sends the script call. The success handler reads the amount
 * awarded and the seconds until the next regeneration, queues a balance refresh when something was
 * awarded, and broadcasts a CurrencyReplenishedEvent. A static flag shared by all instances allows
 * only one such call to be pending at once, and both handlers clear it.
 */
using System;
using System.Collections.Generic;
using ChilliConnect;
using SdkCore;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class ReplenishCurrencyRequest : AbstractPlayerRequest
    {
        /// <summary>
        /// Static, so every instance shares it: it is set before the script call and cleared in
        /// both the success handler and the error handler.
        /// </summary>
        private static bool requestLock = false;
        
        private string Currency { get; set; }

        public ReplenishCurrencyRequest(IPlayer player, string currency) : base(player)
        {
            Currency = currency;
        }

        protected override void StartRequest()
        {
            ReplenishCurrency();
        }

        public void ReplenishCurrency()
        {
            if (!requestLock)
            {
                requestLock = true;
                
                var parameters = new Dictionary<string, MultiTypeValue>();
                var currency = EconomySettings.Instance.GetCurrency(Currency);
                // The script receives the economy key when EconomySettings knows the currency;
                // otherwise it receives the constructor's string as is.
                parameters.Add("Currency", currency != null ? currency.Key : Currency);
                var replenishRequest = new RunScriptRequestDesc("REPLENISH_CURRENCY");
                replenishRequest.Params = parameters;
                ChilliConnectManager.Sdk.CloudCode.RunScript(replenishRequest,
                    (request, response) =>
                    {
                        HandleReplenishCurrencyResponse(response);
                    },
                    (request, error) =>
                    {
                        HandleReplenishCurrencyError(error);
                    });
            }
            else
            {
                // A call made while another is pending sends nothing to the server and ends
                // through FinishWithMessage rather than FinishWithError.
                var errorMessage = "Currency replenish will not occur, due to existing pending request.";
                
                Debug.Log(errorMessage);
                FinishWithMessage(errorMessage);
            }
        }

        private void HandleReplenishCurrencyResponse(RunScriptResponse response)
        {
            requestLock = false;
            
            var awardedParams = response.Output.AsDictionary();
            // When the output is not a dictionary, no event is sent, but the request still
            // finishes with the completion message.
            if (awardedParams != null)
            {
                // Awarded is the amount awarded if the currency did regenerate, is 0 if nothing was awarded
                var awarded = awardedParams.GetFloat("Awarded");
                // Only a positive award queues a balance refresh; with 0 awarded, the event below
                // is still sent.
                if (awarded > 0)
                {
                    Debug.Log("Replenish Currency awarded: " + awarded);
                    ContinueWith(new GetPlayerCurrencyBalanceRequest(Player));
                }
                
                var nextRegen = awardedParams.GetFloat("NextRegen");
                Debug.Log("Next Replenishment in: " + nextRegen + " seconds");
                // Turns the relative wait into a local clock time; for example, NextRegen 90 read
                // at 10:00:00 gives 10:01:30.
                var nextReplenishTime = DateTime.Now.AddSeconds(nextRegen);
            
                EventSystem.Instance.SendEvent<CurrencyReplenishedEvent>(@event =>
                {
                    @event.Request = this;
                    @event.NextReplenishTime = nextReplenishTime;
                    @event.Currency = Currency;
                    @event.Awarded = awarded;
                });
            }

            var message = "Currency replenish completed";
            
            Debug.Log(message);
            FinishWithMessage(message);
        }
        
        private void HandleReplenishCurrencyError(RunScriptError error)
        {
            requestLock = false;
            
            var error_ = error.ErrorDescription;
            
            Debug.LogError(error_);
            FinishWithError(error_);
        }
    }
}
