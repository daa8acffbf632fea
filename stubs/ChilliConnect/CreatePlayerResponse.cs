// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The id and secret of a created player.
	/// </summary>
	public sealed class CreatePlayerResponse
	{
		internal CreatePlayerResponse(string chilliConnectId, string chilliConnectSecret)
		{
			this.ChilliConnectId = chilliConnectId;
			this.ChilliConnectSecret = chilliConnectSecret;
		}

		public string ChilliConnectId { get; private set; }
		public string ChilliConnectSecret { get; private set; }
	}
}
