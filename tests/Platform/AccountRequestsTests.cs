namespace Tests.Platform
{
	using Facebook.Unity;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Player;
	using Xunit;

	public sealed class AccountRequestsTests : PlatformTest
	{
		[Fact]
		public void EmailLoginRefusesAWrongPassword()
		{
			string id = ChilliConnectManager.ChilliConnectId;
			this.Run(new SetPlayerDetailsRequest(LocalPlayer.Instance, null, "secret", "mara@example.com", null));

			LoginUsingEmailRequest wrong = new LoginUsingEmailRequest("mara@example.com", "guess");
			this.Run(wrong);
			LoginUsingEmailRequest right = new LoginUsingEmailRequest("mara@example.com", "secret");
			this.Run(right);

			Assert.True(wrong.HasError);
			Assert.False(right.HasError);
			Assert.Equal(id, ChilliConnectManager.ChilliConnectId);
		}

		[Fact]
		public void FacebookLoginLogsTheLinkedPlayerIn()
		{
			string id = ChilliConnectManager.ChilliConnectId;
			FB.Init();
			FB.LogInWithReadPermissions();
			this.Run(new LinkFacebookAccountRequest());
			ChilliConnectManager.ChilliConnectId = null;
			ChilliConnectManager.IsLoggedIn = false;
			ChilliConnectManager.IsLinkedToFacebook = false;

			this.Run(new LoginPlayerRequest());

			Assert.True(ChilliConnectManager.IsLoggedIn);
			Assert.True(ChilliConnectManager.IsLinkedToFacebook);
			Assert.Equal(id, ChilliConnectManager.ChilliConnectId);
		}
	}
}
