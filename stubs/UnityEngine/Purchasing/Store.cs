// Stand-in of Unity IAP (not a store): the store's side: its price list and whether payments go through (never, unless a test says so).
namespace UnityEngine.Purchasing
{
	using System.Collections.Generic;

	public static class Store
	{
		/// <summary>
		/// False by default: every purchase answers OnPurchaseFailed(PaymentDeclined) and nothing is
		/// paid. Only a test's own call sets it; the host never does.
		/// </summary>
		public static bool PaymentsSucceed { get; set; }

		/// <summary>The price of each product id; a product not listed costs DefaultPrice.</summary>
		public static readonly Dictionary<string, decimal> Prices = new Dictionary<string, decimal>();

		public static decimal DefaultPrice { get; set; } = 0.99m;

		public static string CurrencyCode { get; set; } = "USD";

		/// <summary>The store account of the device's user.</summary>
		public static string UserId { get; set; } = "local-store-user";

		internal static decimal PriceOf(string productId)
		{
			decimal price;
			return Store.Prices.TryGetValue(productId, out price) ? price : Store.DefaultPrice;
		}
	}
}
