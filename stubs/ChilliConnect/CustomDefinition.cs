// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// A definition of a custom type: its key, name, tags and data.
	/// </summary>
	public sealed class CustomDefinition
	{
		internal CustomDefinition(string key, string name, ReadOnlyCollection<string> tags, MultiTypeValue data)
		{
			this.Key = key;
			this.Name = name;
			this.Tags = tags;
			this.Data = data;
		}

		public string Key { get; private set; }
		public string Name { get; private set; }
		public ReadOnlyCollection<string> Tags { get; private set; }
		public MultiTypeValue Data { get; private set; }
	}
}
