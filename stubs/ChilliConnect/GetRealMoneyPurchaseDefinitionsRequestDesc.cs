// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The tags GetRealMoneyPurchaseDefinitions asks for.
	/// </summary>
	public sealed class GetRealMoneyPurchaseDefinitionsRequestDesc
	{
		public IList<string> Tags { get; set; }
	}
}
