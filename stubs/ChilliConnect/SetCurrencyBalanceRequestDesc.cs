// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The currency and balance SetCurrencyBalance sets.
	/// </summary>
	public sealed class SetCurrencyBalanceRequestDesc
	{
		public SetCurrencyBalanceRequestDesc(string key, int balance)
		{
			this.Key = key;
			this.Balance = balance;
		}

		public string Key { get; private set; }
		public int Balance { get; private set; }
	}
}
