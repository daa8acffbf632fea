// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The currency and amount RemoveCurrencyBalance removes.
	/// </summary>
	public sealed class RemoveCurrencyBalanceRequestDesc
	{
		public RemoveCurrencyBalanceRequestDesc(string key, int amount)
		{
			this.Key = key;
			this.Amount = amount;
		}

		public string Key { get; private set; }
		public int Amount { get; private set; }
	}
}
