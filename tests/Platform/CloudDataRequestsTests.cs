/*
 * Saves the local player's record to the BaaS server, replaces it locally, then loads it back. It
 * checks that the name and a global parameter come back.
 */
namespace Tests.Platform
{
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Player;
	using Xunit;

	public sealed class CloudDataRequestsTests : PlatformTest
	{
		[Fact]
		public void CloudSaveAndLoadRoundTripThePlayerRecord()
		{
			LocalPlayer.Instance.SetName("Mara");
			LocalPlayer.Instance.Record.GlobalParameters.SetInt("trust", 4);
			this.Run(new SetPlayerDataRequest(LocalPlayer.Instance));
			// Overwrites the local state, so the values checked below can only come from the load.
			LocalPlayer.Instance.SetRecord(new LocalPlayerRecord("Josie", GameSettings.Instance.PlayerFemaleCharacter));

			this.Run(new GetPlayerDataRequest(LocalPlayer.Instance));

			Assert.Equal("Mara", LocalPlayer.Instance.Record.PlayerName);
			Assert.Equal(4, LocalPlayer.Instance.Record.GlobalParameters.GetInt("trust"));
		}
	}
}
