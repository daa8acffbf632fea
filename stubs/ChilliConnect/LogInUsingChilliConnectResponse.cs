// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The catalog version answered to a login by id and secret.
	/// </summary>
	public sealed class LogInUsingChilliConnectResponse
	{
		internal LogInUsingChilliConnectResponse(string catalogVersion)
		{
			this.CatalogVersion = catalogVersion;
		}

		public string CatalogVersion { get; private set; }
	}
}
