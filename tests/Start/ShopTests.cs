namespace Tests.Start
{
	using System.Collections.Generic;
	using GarneNia.Platform.Ads;
	using UnityEngine.Advertisements;
	using UnityEngine.Purchasing;
	using Xunit;

	public sealed class ShopTests : HostTest
	{
		public ShopTests()
		{
			this.Click("shopGemsButton");
		}

		[Fact]
		public void ShopListsEachProductAtItsStorePriceWithNoAds()
		{
			List<string> screen = this.Look();

			Assert.Contains("text priceText: 0.99 USD", screen);
			Assert.Contains("text priceText: 4.99 USD", screen);
			Assert.Contains("text titleText: No Ads", screen);
		}

		[Fact]
		public void BoughtStarterPackIsOfferedNoMore()
		{
			Store.PaymentsSucceed = true;
			this.Click("buyButton#1");
			this.Wait(2f);
			this.Click("closeButton");
			this.Click("shopGemsButton");

			Assert.Contains("text titleText: 120 Gems", this.SpecialOffer());
		}

		[Fact]
		public void BoughtNoAdsStopsTheEpisodesAds()
		{
			Store.PaymentsSucceed = true;
			this.Click("buyButton#4");
			this.Wait(2f);
			Assert.True(AdsManager.HasNoAds);
			this.Click("closeButton");

			this.Click("playButton#1");
			this.Wait(5f);

			Assert.Empty(Advertisement.Shown);
		}

		/// <summary>The lines of the shop's special offer.</summary>
		private List<string> SpecialOffer()
		{
			List<string> screen = this.Look();
			return screen.GetRange(screen.IndexOf("button specialOffer"), 5);
		}
	}
}
