// Stand-in of Unity IAP (not a store): the products and settings the game hands to UnityPurchasing.Initialize.
namespace UnityEngine.Purchasing
{
	using System.Collections.Generic;

	public class ConfigurationBuilder : IGooglePlayConfiguration
	{
		private ConfigurationBuilder(IPurchasingModule module)
		{
			this.Module = module;
		}

		internal IPurchasingModule Module { get; private set; }

		internal List<ProductDefinition> Products { get; } = new List<ProductDefinition>();

		/// <summary>The Google Play key that receipts are signed for.</summary>
		internal string PublicKey { get; private set; } = string.Empty;

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
		{
			return new ConfigurationBuilder(first);
		}

		/// <summary>A second product of the same id replaces the first.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			this.Products.RemoveAll(p => p.id == id);
			this.Products.Add(new ProductDefinition(id, type));
			return this;
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)(IStoreConfiguration)this;
		}

		public void SetPublicKey(string key)
		{
			this.PublicKey = key ?? string.Empty;
		}
	}
}
