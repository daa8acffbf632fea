// Stand-in of Unity IAP (not a store): the store's side: its price list (Prices.json beside it, copied beside the program) and whether payments go through (never, unless a test says so).
namespace UnityEngine.Purchasing
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text.Json;

	public static class Store
	{
		/// <summary>The price of each product id the store sells, in CurrencyCode.</summary>
		private static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();

		static Store()
		{
			using (JsonDocument list = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Purchasing", "Prices.json"))))
			{
				Store.CurrencyCode = list.RootElement.GetProperty("CurrencyCode").GetString();
				foreach (JsonProperty price in list.RootElement.GetProperty("Prices").EnumerateObject())
					Store.Prices[price.Name] = price.Value.GetDecimal();
			}
		}

		/// <summary>
		/// False by default: every purchase answers OnPurchaseFailed(PaymentDeclined) and nothing is
		/// paid. Only a test's own call sets it; the host never does.
		/// </summary>
		public static bool PaymentsSucceed { get; set; }

		public static string CurrencyCode { get; }

		/// <summary>The store account of the device's user.</summary>
		public static string UserId { get; } = "local-store-user";

		/// <summary>The listed price; every product the game configures is listed.</summary>
		internal static decimal PriceOf(string productId)
		{
			return Store.Prices[productId];
		}
	}
}
