// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The currency keys GetCurrencyBalance asks for; null asks for all.
	/// </summary>
	public sealed class GetCurrencyBalanceRequestDesc
	{
		public IList<string> Keys { get; set; }
	}
}
