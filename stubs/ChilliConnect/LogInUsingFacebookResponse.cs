// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The player logged in by Facebook, the Facebook account and the catalog version.
	/// </summary>
	public sealed class LogInUsingFacebookResponse
	{
		internal LogInUsingFacebookResponse(string chilliConnectId, string facebookId, string facebookName, string catalogVersion)
		{
			this.ChilliConnectId = chilliConnectId;
			this.FacebookId = facebookId;
			this.FacebookName = facebookName;
			this.CatalogVersion = catalogVersion;
		}

		public string ChilliConnectId { get; private set; }
		public string FacebookId { get; private set; }
		public string FacebookName { get; private set; }
		public string CatalogVersion { get; private set; }
	}
}
