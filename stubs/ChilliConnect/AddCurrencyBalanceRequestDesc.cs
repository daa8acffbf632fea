// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The currency and amount AddCurrencyBalance adds.
	/// </summary>
	public sealed class AddCurrencyBalanceRequestDesc
	{
		public AddCurrencyBalanceRequestDesc(string key, int amount)
		{
			this.Key = key;
			this.Amount = amount;
		}

		public string Key { get; private set; }
		public int Amount { get; private set; }
	}
}
