// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The email and password a LogInUsingEmail call logs in with.
	/// </summary>
	public sealed class LogInUsingEmailRequestDesc
	{
		public LogInUsingEmailRequestDesc(string email, string password)
		{
			this.Email = email;
			this.Password = password;
		}

		public string Email { get; private set; }
		public string Password { get; private set; }
	}
}
