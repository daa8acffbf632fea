// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The real-money purchase definitions asked for.
	/// </summary>
	public sealed class GetRealMoneyPurchaseDefinitionsResponse
	{
		internal GetRealMoneyPurchaseDefinitionsResponse(ReadOnlyCollection<RealMoneyPurchaseDefinition> items)
		{
			this.Items = items;
		}

		public ReadOnlyCollection<RealMoneyPurchaseDefinition> Items { get; private set; }
	}
}
