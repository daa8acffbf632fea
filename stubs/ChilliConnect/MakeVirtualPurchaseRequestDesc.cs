// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The virtual purchase MakeVirtualPurchase makes.
	/// </summary>
	public sealed class MakeVirtualPurchaseRequestDesc
	{
		public MakeVirtualPurchaseRequestDesc(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
	}
}
