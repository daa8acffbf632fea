/*
 * Adds an amount to one of the player's currency balances through the ChilliConnect economy API.
 * StartRequest sends the call, resolving the currency key through EconomySettings. On success, a
 * balance-refresh request is queued as a child, so the base lifecycle runs it before OnSucceeded
 * fires. On error, the request finishes with the SDK's error description.
 */
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using UnityEngine;
using ChilliConnect;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class AddCurrencyBalanceRequest : AbstractPlayerRequest 
	{
		private string Key { get; set; }
		private int Amount { get; set; }

        public AddCurrencyBalanceRequest(IPlayer player, string currencyKey, int amount) : base(player)
        {
            this.Key = currencyKey;
            this.Amount = amount;
        }

        protected override void StartRequest()
        {
            AddCurrencyBalance();
        }

		private void AddCurrencyBalance()
        {
            // The key sent is the one EconomySettings returns for the given key, not the raw
            // constructor argument.
            AddCurrencyBalanceRequestDesc desc = new AddCurrencyBalanceRequestDesc(EconomySettings.Instance.GetCurrency(Key).Key, Amount);

            ChilliConnectSdk sdk = ChilliConnectManager.Sdk;

            sdk.Economy.AddCurrencyBalance(desc, 
                (global::ChilliConnect.AddCurrencyBalanceRequest request, AddCurrencyBalanceResponse response) => {
                    HandleAddCurrencyBalanceSuccess(response);
            },
                (global::ChilliConnect.AddCurrencyBalanceRequest request, AddCurrencyBalanceError error) => {
                    HandleAddCurrencyBalanceError(error);
            });
        }

        private void HandleAddCurrencyBalanceSuccess(AddCurrencyBalanceResponse response)
        {
            // The refresh is queued before finishing, so the new balance is fetched before this
            // request reports success.
            ContinueWith(new GetPlayerCurrencyBalanceRequest(Player));

            string message = "Player currency balance added.";
            Debug.Log(message);

            FinishWithMessage(message);
        }

        private void HandleAddCurrencyBalanceError(AddCurrencyBalanceError error)
        {
            string message = error.ErrorDescription;
            Debug.Log(message);

            // Marks the request failed; the base class then raises OnFailed because the error text
            // is non-empty.
            FinishWithError(message);
        }
    }
}
