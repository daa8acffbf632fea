// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The balances asked for.
	/// </summary>
	public sealed class GetCurrencyBalanceResponse
	{
		internal GetCurrencyBalanceResponse(ReadOnlyCollection<CurrencyBalance> balances)
		{
			this.Balances = balances;
		}

		public ReadOnlyCollection<CurrencyBalance> Balances { get; private set; }
	}
}
