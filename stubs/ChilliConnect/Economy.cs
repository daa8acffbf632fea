// Stand-in of the ChilliConnect BaaS SDK and server: balances, inventory and purchases.
using System;
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The logged-in player's currency balances and inventory, virtual purchases and the redemption
	/// of store purchases. Purchases take their costs and give their rewards as Catalog.json sets.
	/// </summary>
	public sealed class Economy
	{
		private readonly ChilliConnectSdk sdk;

		internal Economy(ChilliConnectSdk sdk)
		{
			this.sdk = sdk;
		}

		/// <summary>
		/// The balances of the currencies asked for, or of all currencies when none are named.
		/// </summary>
		public void GetCurrencyBalance(GetCurrencyBalanceRequestDesc desc, Action<GetCurrencyBalanceRequest, GetCurrencyBalanceResponse> successCallback, Action<GetCurrencyBalanceRequest, GetCurrencyBalanceError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					List<CurrencyBalance> balances = new List<CurrencyBalance>();
					IList<string> keys = desc.Keys ?? ChilliConnectServer.Entries("Currencies").ConvertAll(entry => ChilliConnectServer.Text(entry, "Key"));
					foreach (string key in keys)
					{
						balances.Add(new CurrencyBalance(key, ChilliConnectServer.Text(ChilliConnectServer.Currency(key), "Name"), player.GetBalance(key)));
					}
					return new GetCurrencyBalanceResponse(balances.AsReadOnly());
				},
				response => successCallback(new GetCurrencyBalanceRequest(), response),
				error => errorCallback(new GetCurrencyBalanceRequest(), new GetCurrencyBalanceError(error)));
		}

		public void SetCurrencyBalance(SetCurrencyBalanceRequestDesc desc, Action<SetCurrencyBalanceRequest, SetCurrencyBalanceResponse> successCallback, Action<SetCurrencyBalanceRequest, SetCurrencyBalanceError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					this.sdk.Player.SetBalance(desc.Key, desc.Balance);
					return new SetCurrencyBalanceResponse();
				},
				response => successCallback(new SetCurrencyBalanceRequest(), response),
				error => errorCallback(new SetCurrencyBalanceRequest(), new SetCurrencyBalanceError(error)));
		}

		public void AddCurrencyBalance(AddCurrencyBalanceRequestDesc desc, Action<AddCurrencyBalanceRequest, AddCurrencyBalanceResponse> successCallback, Action<AddCurrencyBalanceRequest, AddCurrencyBalanceError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					this.sdk.Player.AddBalance(desc.Key, desc.Amount);
					return new AddCurrencyBalanceResponse();
				},
				response => successCallback(new AddCurrencyBalanceRequest(), response),
				error => errorCallback(new AddCurrencyBalanceRequest(), new AddCurrencyBalanceError(error)));
		}

		/// <summary>
		/// Takes an amount; a balance smaller than the amount is refused.
		/// </summary>
		public void RemoveCurrencyBalance(RemoveCurrencyBalanceRequestDesc desc, Action<RemoveCurrencyBalanceRequest, RemoveCurrencyBalanceResponse> successCallback, Action<RemoveCurrencyBalanceRequest, RemoveCurrencyBalanceError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					this.sdk.Player.RemoveBalance(desc.Key, desc.Amount);
					return new RemoveCurrencyBalanceResponse();
				},
				response => successCallback(new RemoveCurrencyBalanceRequest(), response),
				error => errorCallback(new RemoveCurrencyBalanceRequest(), new RemoveCurrencyBalanceError(error)));
		}

		public void GetInventory(Action<GetInventoryResponse> successCallback, Action<GetInventoryError> errorCallback)
		{
			ChilliConnectServer.Run(
				() => new GetInventoryResponse(new List<PlayerInventoryItem>(this.sdk.Player.Inventory).AsReadOnly()),
				successCallback,
				error => errorCallback(new GetInventoryError(error)));
		}

		public void MakeVirtualPurchase(MakeVirtualPurchaseRequestDesc desc, Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseResponse> successCallback, Action<MakeVirtualPurchaseRequest, MakeVirtualPurchaseError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					ServerPlayer player = this.sdk.Player;
					Dictionary<string, object> purchase = ChilliConnectServer.Find("VirtualPurchases", "Key", desc.Key);
					if (purchase == null)
					{
						throw new InvalidOperationException("Unknown virtual purchase: " + desc.Key + ".");
					}
					player.Pay(ServerPlayer.Currencies(purchase.GetValueOrDefault("Costs") as Dictionary<string, object>));
					return new MakeVirtualPurchaseResponse(new PurchaseExchange(player.Grant(purchase.GetValueOrDefault("Rewards") as Dictionary<string, object>).AsReadOnly()));
				},
				response => successCallback(new MakeVirtualPurchaseRequest(), response),
				error => errorCallback(new MakeVirtualPurchaseRequest(), new MakeVirtualPurchaseError(error)));
		}

		/// <summary>
		/// Redeems an App Store purchase: an empty receipt is invalid, a receipt already redeemed
		/// gives nothing, any other gives the purchase's rewards.
		/// </summary>
		public void RedeemAppleIap(string realMoneyPurchaseKey, string receipt, Action<RedeemAppleIapRequest, RedeemAppleIapResponse> successCallback, Action<RedeemAppleIapRequest, RedeemAppleIapError> errorCallback)
		{
			// Any receipt that is not empty is taken as valid here. The ChilliConnect service has
			// the receipt checked with Apple first.
			if (string.IsNullOrEmpty(receipt))
			{
				errorCallback(new RedeemAppleIapRequest(), new RedeemAppleIapError(RedeemAppleIapError.Error.IapValidationServiceResponseInvalid, "The receipt is empty."));
				return;
			}
			ChilliConnectServer.Run(
				() => this.Redeem(realMoneyPurchaseKey, "apple/" + receipt),
				rewards => successCallback(new RedeemAppleIapRequest(), new RedeemAppleIapResponse(rewards != null, rewards != null ? "Valid" : "AlreadyRedeemed", rewards ?? Nothing())),
				error => errorCallback(new RedeemAppleIapRequest(), new RedeemAppleIapError(RedeemAppleIapError.Error.InvalidRequest, error)));
		}

		/// <summary>
		/// Redeems a Google Play purchase as RedeemAppleIap does; the purchase data and signature must
		/// both be given.
		/// </summary>
		public void RedeemGoogleIap(string realMoneyPurchaseKey, string purchaseData, string signature, Action<RedeemGoogleIapRequest, RedeemGoogleIapResponse> successCallback, Action<RedeemGoogleIapRequest, RedeemGoogleIapError> errorCallback)
		{
			ChilliConnectServer.Run(
				() =>
				{
					if (string.IsNullOrEmpty(purchaseData) || string.IsNullOrEmpty(signature))
					{
						throw new InvalidOperationException("The purchase data or signature is empty.");
					}
					return this.Redeem(realMoneyPurchaseKey, "google/" + purchaseData);
				},
				rewards => successCallback(new RedeemGoogleIapRequest(), new RedeemGoogleIapResponse(rewards != null, rewards != null ? "Valid" : "AlreadyRedeemed", rewards ?? Nothing())),
				error => errorCallback(new RedeemGoogleIapRequest(), new RedeemGoogleIapError(error)));
		}

		/// <summary>
		/// Gives the rewards of a real-money purchase once per receipt; null when the receipt was
		/// redeemed before.
		/// </summary>
		private PurchaseExchange Redeem(string realMoneyPurchaseKey, string receipt)
		{
			ServerPlayer player = this.sdk.Player;
			Dictionary<string, object> purchase = ChilliConnectServer.Find("RealMoneyPurchases", "Key", realMoneyPurchaseKey);
			if (purchase == null)
			{
				throw new InvalidOperationException("Unknown real money purchase: " + realMoneyPurchaseKey + ".");
			}
			if (!ChilliConnectServer.RedeemedReceipts.Add(receipt))
			{
				return null;
			}
			return new PurchaseExchange(player.Grant(purchase.GetValueOrDefault("Rewards") as Dictionary<string, object>).AsReadOnly());
		}

		private static PurchaseExchange Nothing()
		{
			return new PurchaseExchange(new List<PurchaseInventoryExchange>().AsReadOnly());
		}
	}
}
