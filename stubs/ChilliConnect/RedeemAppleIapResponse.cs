// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// Whether an App Store purchase was redeemed, its status and what it gave.
	/// </summary>
	public sealed class RedeemAppleIapResponse
	{
		internal RedeemAppleIapResponse(bool redeemed, string status, PurchaseExchange rewards)
		{
			this.Redeemed = redeemed;
			this.Status = status;
			this.Rewards = rewards;
		}

		public bool Redeemed { get; private set; }
		public string Status { get; private set; }
		public PurchaseExchange Rewards { get; private set; }
	}
}
