// Stand-in of Unity IAP (not a store): a product as the store lists it: title, description and price.
namespace UnityEngine.Purchasing
{
	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{
			this.localizedPriceString = priceString;
			this.localizedTitle = title;
			this.localizedDescription = description;
			this.isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}

		public string localizedPriceString { get; private set; }

		public string localizedTitle { get; private set; }

		public string localizedDescription { get; private set; }

		public string isoCurrencyCode { get; private set; }

		public decimal localizedPrice { get; private set; }
	}
}
