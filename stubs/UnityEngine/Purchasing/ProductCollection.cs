// Stand-in of Unity IAP (not a store): the store's products.
namespace UnityEngine.Purchasing
{
	using System;

	public class ProductCollection
	{
		internal ProductCollection(Product[] products)
		{
			this.all = products;
		}

		public Product[] all { get; private set; }

		/// <summary>Null when the store has no product of that id.</summary>
		public Product WithStoreSpecificID(string id)
		{
			return Array.Find(this.all, p => p.definition.storeSpecificId == id);
		}
	}
}
