// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The device LinkMobileDeviceId links to the player.
	/// </summary>
	public sealed class LinkMobileDeviceIdRequestDesc
	{
		public LinkMobileDeviceIdRequestDesc(string deviceId, string platform)
		{
			this.DeviceId = deviceId;
			this.Platform = platform;
		}

		public string DeviceId { get; private set; }
		public string Platform { get; private set; }
	}
}
