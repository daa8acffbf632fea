/*
 * Fetches the player's gem and ticket balances from the ChilliConnect economy service and copies
 * them into the local player. The request maps each server currency key to a local currency name
 * and asks for both keys. On success it writes each changed balance to the player, then raises a
 * balance-change event that carries the raw response. On failure it logs the SDK's error
 * description and ends the request with it.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using System.Collections.Generic;

namespace GarneNia.Platform.BaaS.Requests
{
    public sealed class GetPlayerCurrencyBalanceRequest : AbstractPlayerRequest
    {
        public GetPlayerCurrencyBalanceRequest(IPlayer player) : base(player)
        {
            DBCurrencyToLocalCurrencyLookup = new Dictionary<string, string>();
        }

        /// <summary>
        /// Maps server currency keys to local currency names; it is filled when the balance request
        /// is built and read when the response arrives.
        /// </summary>
        private Dictionary<string, string> DBCurrencyToLocalCurrencyLookup { get; set; }

        protected override void StartRequest()
        {
            GetPlayerCurrencyBalances();
        }

        public void GetPlayerCurrencyBalances()
        {
            StatusMessage = "BaaS.Status.RequestingCurrencyBalance";

            List<string> keys = new System.Collections.Generic.List<string>();

            var gemsCurrencyKey = EconomySettings.Instance.GetGemsCurrencyKeyForChilli();
            var ticketsCurrencyKey = EconomySettings.Instance.GetTicketsCurrencyKeyForChilli();

            // Dictionary.Add throws if the key is already present, so the gems and tickets keys
            // must differ, and GetPlayerCurrencyBalances can run only once per instance.
            DBCurrencyToLocalCurrencyLookup.Add(gemsCurrencyKey, Currency.Gems);
            DBCurrencyToLocalCurrencyLookup.Add(ticketsCurrencyKey, Currency.Tickets);

            keys.Add(gemsCurrencyKey);
            keys.Add(ticketsCurrencyKey);

            GetCurrencyBalanceRequestDesc desc = new GetCurrencyBalanceRequestDesc();
            desc.Keys = keys;

            var sdk = ChilliConnectManager.Sdk;
            sdk.Economy.GetCurrencyBalance(desc,
                (GetCurrencyBalanceRequest request, GetCurrencyBalanceResponse response) =>
                {
                    HandlePlayerCurrencyBalancesSuccess(response);
                },
                (GetCurrencyBalanceRequest request, GetCurrencyBalanceError error) =>
                {
                    HandlePlayerCurrencyBalancesError(error);
                });
        }

        private void HandlePlayerCurrencyBalancesSuccess(GetCurrencyBalanceResponse response)
        {
            // The player is updated before the event is sent, so listeners receive the event only
            // after the new balances have been written.
            UpdatePlayerCurrencies(response);

            EventSystem.Instance.SendEvent<PlayerCurrencyBalanceChangeEvent>((@event) =>
            {
                @event.Request = this;
                @event.Response = response;
            });

            string message = "Player currency received.";
            UnityEngine.Debug.Log(message);
            // The logged text and the finish message differ: the request finishes with a status
            // key, not the logged sentence.
            FinishWithMessage("BaaS.Status.CurrencyBalanceReceived");
        }

        private void HandlePlayerCurrencyBalancesError(GetCurrencyBalanceError error)
        {
            string details = error.ErrorDescription;
            UnityEngine.Debug.Log(details);
            FinishWithError(details);
        }

        private void UpdatePlayerCurrencies(GetCurrencyBalanceResponse response)
        {
            UnityEngine.Debug.Log("Player currency balances received!");

            for (int i = 0; i < response.Balances.Count; i++)
            {
                CurrencyBalance currencyBalance = response.Balances[i];

                // Balances whose server key is not in the lookup are skipped, so unexpected
                // currencies in the response never touch the player.
                if (!DBCurrencyToLocalCurrencyLookup.ContainsKey(currencyBalance.Key))
                {
                    continue;
                }

                var localCurrencyKey = DBCurrencyToLocalCurrencyLookup[currencyBalance.Key];
                // Writes only on change. With a local gems balance of 50 and a server balance of
                // 60, SetCurrencyBalance is called with 60. With 60 against 60 nothing is written,
                // but the line is still logged.
                if (Player.Record.GetCurrencyBalance(localCurrencyKey) != currencyBalance.Balance)
                {
                    Player.SetCurrencyBalance(localCurrencyKey, currencyBalance.Balance);
                }

                UnityEngine.Debug.Log(string.Format("Currency: Name: {0}, Key: {1}, Balance: {2}", 
                    currencyBalance.Name, localCurrencyKey, currencyBalance.Balance));
            }
        }
    }
}
