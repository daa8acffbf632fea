// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// A player's balance of one currency.
	/// </summary>
	public sealed class CurrencyBalance
	{
		internal CurrencyBalance(string key, string name, int balance)
		{
			this.Key = key;
			this.Name = name;
			this.Balance = balance;
		}

		public string Key { get; private set; }
		public string Name { get; private set; }
		public int Balance { get; private set; }
	}
}
