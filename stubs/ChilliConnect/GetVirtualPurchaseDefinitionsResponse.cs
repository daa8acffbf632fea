// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The virtual purchase definitions asked for.
	/// </summary>
	public sealed class GetVirtualPurchaseDefinitionsResponse
	{
		internal GetVirtualPurchaseDefinitionsResponse(ReadOnlyCollection<VirtualPurchaseDefinition> items)
		{
			this.Items = items;
		}

		public ReadOnlyCollection<VirtualPurchaseDefinition> Items { get; private set; }
	}
}
