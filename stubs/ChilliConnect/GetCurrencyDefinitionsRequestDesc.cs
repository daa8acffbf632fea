// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.Generic;

namespace ChilliConnect
{
	/// <summary>
	/// The tags GetCurrencyDefinitions asks for.
	/// </summary>
	public sealed class GetCurrencyDefinitionsRequestDesc
	{
		public IList<string> Tags { get; set; }
	}
}
