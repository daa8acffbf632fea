// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The player logged in by device and the catalog version.
	/// </summary>
	public sealed class LogInUsingMobileDeviceIdResponse
	{
		internal LogInUsingMobileDeviceIdResponse(string chilliConnectId, string catalogVersion)
		{
			this.ChilliConnectId = chilliConnectId;
			this.CatalogVersion = catalogVersion;
		}

		public string ChilliConnectId { get; private set; }
		public string CatalogVersion { get; private set; }
	}
}
