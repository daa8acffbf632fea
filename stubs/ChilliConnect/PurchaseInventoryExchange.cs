// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// An item a purchase gave, by definition key.
	/// </summary>
	public sealed class PurchaseInventoryExchange
	{
		internal PurchaseInventoryExchange(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
	}
}
