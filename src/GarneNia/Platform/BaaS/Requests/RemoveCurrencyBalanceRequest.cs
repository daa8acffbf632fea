/*
 * Deducts an amount of a currency from the player through Economy.RemoveCurrencyBalance. The local
 * key is resolved to the ChilliConnect currency key via EconomySettings. On success a player
 * currency balance reload is chained before the request finishes. On failure the description is
 * logged with Debug.Log and used as the finish error.
 */
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.BaaS.Requests
{
    using Platform.ChilliConnect;
    
    public sealed class RemoveCurrencyBalanceRequest : AbstractPlayerRequest
    {
        #region Properties

        /// <summary>
        /// Local currency key. It is only resolved when the request starts.
        /// </summary>
        private string Key { get; set; }
        /// <summary>
        /// Sent unchanged, with no check on sign or range here.
        /// </summary>
        private int Amount { get; set; }

        #endregion

        #region Constructors

        public RemoveCurrencyBalanceRequest(Player.IPlayer player, string key, int amount)
            : base(player)
        {
            Key = key;
            Amount = amount;
        }

        #endregion

        #region Override

        protected override void StartRequest()
        {
            RemoveCurrencyBalance();
        }

        #endregion

        #region Private Functions

        private void RemoveCurrencyBalance()
        {
            // GetCurrency maps the local key to a definition whose Key is what the SDK receives.
            RemoveCurrencyBalanceRequestDesc request = new RemoveCurrencyBalanceRequestDesc(EconomySettings.Instance.GetCurrency(Key).Key, this.Amount);
            var SDK = ChilliConnectManager.Sdk;
            SDK.Economy.RemoveCurrencyBalance(
                request,
                (reqq, response) =>
                {
                    HandleRemoveCurrencyBalanceSuccess(response);
                },
                (reqq, error) =>
                {
                    HandleRemoveCurrencyBalanceError(error);
                }
            );
        }
        
        private void HandleRemoveCurrencyBalanceSuccess(RemoveCurrencyBalanceResponse response)
        {
            // The balance reload is queued before FinishWithMessage, so local balances are fetched
            // again after the deduction.
            ContinueWith(new GetPlayerCurrencyBalanceRequest(this.Player));
            string successMessage = "Player currency balance removed.";
            Debug.Log(successMessage);
            FinishWithMessage(successMessage);
        }

        private void HandleRemoveCurrencyBalanceError(RemoveCurrencyBalanceError error)
        {
            string errorMessage = error.ErrorDescription;
            Debug.Log(errorMessage);
            FinishWithError(errorMessage);
        }

        #endregion
    }
}
