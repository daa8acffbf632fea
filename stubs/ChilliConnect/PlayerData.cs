// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// A stored key of the player's data and whether it has an attachment.
	/// </summary>
	public sealed class PlayerData
	{
		internal PlayerData(string key, bool hasAttachment)
		{
			this.Key = key;
			this.HasAttachment = hasAttachment;
		}

		public string Key { get; private set; }
		public bool? HasAttachment { get; private set; }
	}
}
