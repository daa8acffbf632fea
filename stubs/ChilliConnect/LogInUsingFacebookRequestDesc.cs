// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The Facebook access token a LogInUsingFacebook call logs in with.
	/// </summary>
	public sealed class LogInUsingFacebookRequestDesc
	{
		public LogInUsingFacebookRequestDesc(string facebookAccessToken)
		{
			this.FacebookAccessToken = facebookAccessToken;
		}

		public string FacebookAccessToken { get; private set; }
	}
}
