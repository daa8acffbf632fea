// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The items the player holds.
	/// </summary>
	public sealed class GetInventoryResponse
	{
		internal GetInventoryResponse(ReadOnlyCollection<PlayerInventoryItem> items)
		{
			this.Items = items;
		}

		public ReadOnlyCollection<PlayerInventoryItem> Items { get; private set; }
	}
}
