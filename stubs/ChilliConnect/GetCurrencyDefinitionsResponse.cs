// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// The currency definitions asked for.
	/// </summary>
	public sealed class GetCurrencyDefinitionsResponse
	{
		internal GetCurrencyDefinitionsResponse(ReadOnlyCollection<CurrencyDefinition> items)
		{
			this.Items = items;
		}

		public ReadOnlyCollection<CurrencyDefinition> Items { get; private set; }
	}
}
