// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The Facebook access token LinkFacebookAccount links to the player.
	/// </summary>
	public sealed class LinkFacebookAccountRequestDesc
	{
		public LinkFacebookAccountRequestDesc(string facebookAccessToken)
		{
			this.FacebookAccessToken = facebookAccessToken;
		}

		public string FacebookAccessToken { get; private set; }
	}
}
