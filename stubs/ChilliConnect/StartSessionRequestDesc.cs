// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The user and app version a metrics session is started for.
	/// </summary>
	public sealed class StartSessionRequestDesc
	{
		public StartSessionRequestDesc(string userId)
		{
			this.UserId = userId;
		}

		public string UserId { get; private set; }
		public string AppVersion { get; set; }
	}
}
