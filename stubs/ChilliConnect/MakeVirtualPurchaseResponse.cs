// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// What a virtual purchase gave.
	/// </summary>
	public sealed class MakeVirtualPurchaseResponse
	{
		internal MakeVirtualPurchaseResponse(PurchaseExchange rewards)
		{
			this.Rewards = rewards;
		}

		public PurchaseExchange Rewards { get; private set; }
	}
}
