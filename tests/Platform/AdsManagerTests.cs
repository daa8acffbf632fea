namespace Tests.Platform
{
	using GarneNia.Platform.Ads;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Player;
	using UnityEngine.Advertisements;
	using Xunit;

	public sealed class AdsManagerTests : PlatformTest
	{
		[Fact]
		public void WatchedAdIsReportedAndTheCallersRewardIsGranted()
		{
			this.LogIn();
			Assert.NotNull(AdsManager.Instance);
			this.RunFrames(1);
			int gems = LocalPlayer.Instance.Record.Gems;
			ShowResult? shown = null;

			AdsManager.ShowUnityAd(result =>
			{
				shown = result;
				if (result == ShowResult.Finished)
					RequestManager.SendRequest(new AddCurrencyBalanceRequest(LocalPlayer.Instance, Currency.Gems, 5));
			}, "rewardedVideo");
			this.RunUntil(() => LocalPlayer.Instance.Record.Gems == gems + 5);

			Assert.Equal(ShowResult.Finished, shown);
			Assert.Equal("rewardedVideo", Advertisement.Shown[Advertisement.Shown.Count - 1]);
		}
	}
}
