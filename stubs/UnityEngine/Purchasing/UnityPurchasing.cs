// Stand-in of Unity IAP (not a store): sets up the stand-in store with the game's products and tells the listener.
namespace UnityEngine.Purchasing
{
	public abstract class UnityPurchasing
	{
		/// <summary>
		/// Calls back at once: OnInitialized with the store when the builder holds products,
		/// OnInitializeFailed(NoProductsAvailable) when it holds none.
		/// </summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder.Products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}

			StoreController store = new StoreController(listener, builder);
			listener.OnInitialized(store, store);
		}
	}
}
