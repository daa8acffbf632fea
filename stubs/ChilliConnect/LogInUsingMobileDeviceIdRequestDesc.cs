// Stand-in of the ChilliConnect BaaS SDK, written from the game's calls.
namespace ChilliConnect
{
	/// <summary>
	/// The device a LogInUsingMobileDeviceId call logs in with.
	/// </summary>
	public sealed class LogInUsingMobileDeviceIdRequestDesc
	{
		public LogInUsingMobileDeviceIdRequestDesc(string deviceId, string platform)
		{
			this.DeviceId = deviceId;
			this.Platform = platform;
		}

		public string DeviceId { get; private set; }
		public string Platform { get; private set; }
	}
}
