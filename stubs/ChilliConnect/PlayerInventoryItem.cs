// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
using System.Text.Json.Serialization;
using SdkCore;

namespace ChilliConnect
{
	/// <summary>
	/// An item the player holds: its id, definition key, name and instance data.
	/// </summary>
	public sealed class PlayerInventoryItem
	{
		[JsonConstructor]
		internal PlayerInventoryItem(string itemId, string key, string name, MultiTypeValue instanceData)
		{
			this.ItemId = itemId;
			this.Key = key;
			this.Name = name;
			this.InstanceData = instanceData;
		}

		public string ItemId { get; private set; }
		public string Key { get; private set; }
		public string Name { get; private set; }
		public MultiTypeValue InstanceData { get; private set; }
	}
}
