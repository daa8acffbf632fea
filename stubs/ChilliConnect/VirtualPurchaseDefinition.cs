// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;

namespace ChilliConnect
{
	/// <summary>
	/// A virtual purchase definition.
	/// </summary>
	public sealed class VirtualPurchaseDefinition
	{
		internal VirtualPurchaseDefinition(string key, string name, ReadOnlyCollection<string> tags)
		{
			this.Key = key;
			this.Name = name;
			this.Tags = tags;
		}

		public string Key { get; private set; }
		public string Name { get; private set; }
		public ReadOnlyCollection<string> Tags { get; private set; }
	}
}
