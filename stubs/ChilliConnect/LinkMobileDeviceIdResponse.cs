// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The device linked to the player.
	/// </summary>
	public sealed class LinkMobileDeviceIdResponse
	{
		internal LinkMobileDeviceIdResponse(string deviceID)
		{
			this.DeviceID = deviceID;
		}

		public string DeviceID { get; private set; }
	}
}
