// Stand-in of Unity IAP (not a store): a product as the game adds it to ConfigurationBuilder.
namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.storeSpecificId = id;
			this.type = type;
		}

		public string id { get; private set; }

		public string storeSpecificId { get; private set; }

		public ProductType type { get; private set; }
	}
}
