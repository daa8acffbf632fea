/*
 * Sets one currency to an absolute amount on the server through the ChilliConnect economy API. It
 * finishes with a message on success or with the server's error description on failure.
 */
using ChilliConnect;
using GarneNia.Platform.BaaS.Requests.Events;
using GarneNia.Platform.ChilliConnect;
using GarneNia.Player;
using elbeRo.EventSystems;
using UnityEngine;

using Currency = GarneNia.Platform.Data.Currency;

namespace GarneNia.Platform.BaaS.Requests
{
	public sealed class SetCurrencyBalanceRequest : AbstractRequest
	{
		/// <summary>
		/// The currency key and the balance to write; the amount is sent as the new balance, not as
		/// a change to it.
		/// </summary>
		private string key;
		private int amount;

		public SetCurrencyBalanceRequest(string key, int amount)
		{
			this.key = key;
			this.amount = amount;
		}

		protected override void StartRequest()
		{
			SetCurrencyBalance();
		}
		
		void SetCurrencyBalance()
		{
			SetCurrencyBalanceRequestDesc request = new SetCurrencyBalanceRequestDesc(this.key, this.amount);
			var sdk = ChilliConnectManager.Sdk;

			sdk.Economy.SetCurrencyBalance(request,
				// Success Callback
				(r_request, response) =>
				{
					HandleSetCurrencyBalanceSuccess(response);

				},
				// Error Callback
				(r_request, error) =>
				{
					HandleSetCurrencyBalanceError(error);
				});
		}
		
		private void HandleSetCurrencyBalanceSuccess(SetCurrencyBalanceResponse response)
		{
			var message = "Player currency balance set.";
			
			Debug.Log(message);
			FinishWithMessage(message);
		}

		private void HandleSetCurrencyBalanceError(SetCurrencyBalanceError error)
		{
			var error_ = error.ErrorDescription;
			
			// A failure is logged with Debug.Log, not LogError, yet it still ends the request
			// through FinishWithError.
			Debug.Log(error_);
			FinishWithError(error_);
		}
	}
}
