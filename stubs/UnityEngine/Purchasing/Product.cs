// Stand-in of Unity IAP (not a store): a product of the store, with the receipt of its last paid purchase.
namespace UnityEngine.Purchasing
{
	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata)
		{
			this.definition = definition;
			this.metadata = metadata;
		}

		public ProductDefinition definition { get; private set; }

		public ProductMetadata metadata { get; private set; }

		/// <summary>Null until the product is paid for: JSON with "Store", "TransactionID" and "Payload".</summary>
		public string receipt { get; internal set; }

		public string transactionID { get; internal set; }
	}
}
