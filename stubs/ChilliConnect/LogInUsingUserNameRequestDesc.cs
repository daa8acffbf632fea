// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The user name and password a LogInUsingUserName call logs in with.
	/// </summary>
	public sealed class LogInUsingUserNameRequestDesc
	{
		public LogInUsingUserNameRequestDesc(string userName, string password)
		{
			this.UserName = userName;
			this.Password = password;
		}

		public string UserName { get; private set; }
		public string Password { get; private set; }
	}
}
