// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Collections.ObjectModel;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// A metadata definition: its key, name, tags and custom data.
	/// </summary>
	public sealed class MetadataDefinition
	{
		internal MetadataDefinition(string key, string name, ReadOnlyCollection<string> tags, MultiTypeValue customData)
		{
			this.Key = key;
			this.Name = name;
			this.Tags = tags;
			this.CustomData = customData;
		}

		public string Key { get; private set; }
		public string Name { get; private set; }
		public ReadOnlyCollection<string> Tags { get; private set; }
		public MultiTypeValue CustomData { get; private set; }
	}
}
