// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The key DeletePlayerData deletes.
	/// </summary>
	public sealed class DeletePlayerDataRequestDesc
	{
		public DeletePlayerDataRequestDesc(string key)
		{
			this.Key = key;
		}

		public string Key { get; private set; }
	}
}
