// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The device unlinked from the player.
	/// </summary>
	public sealed class UnlinkMobileDeviceIdResponse
	{
		internal UnlinkMobileDeviceIdResponse(string deviceId)
		{
			this.DeviceId = deviceId;
		}

		public string DeviceId { get; private set; }
	}
}
