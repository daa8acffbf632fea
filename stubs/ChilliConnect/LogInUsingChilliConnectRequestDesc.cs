// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The id and secret a LogInUsingChilliConnect call logs in with.
	/// </summary>
	public sealed class LogInUsingChilliConnectRequestDesc
	{
		public LogInUsingChilliConnectRequestDesc(string chilliConnectId, string chilliConnectSecret)
		{
			this.ChilliConnectId = chilliConnectId;
			this.ChilliConnectSecret = chilliConnectSecret;
		}

		public string ChilliConnectId { get; private set; }
		public string ChilliConnectSecret { get; private set; }
	}
}
