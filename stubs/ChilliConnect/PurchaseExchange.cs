// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The items a purchase gave.
	/// </summary>
	public sealed class PurchaseExchange
	{
		internal PurchaseExchange(ReadOnlyCollection<PurchaseInventoryExchange> items)
		{
			this.Items = items;
		}

		public ReadOnlyCollection<PurchaseInventoryExchange> Items { get; private set; }
	}
}
