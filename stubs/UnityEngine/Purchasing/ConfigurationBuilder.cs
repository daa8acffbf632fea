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

		/// <summary>The Google Play key; the stand-in signs no receipt, so it keeps none.</summary>
		public void SetPublicKey(string key)
		{
		}
	}
}
