/*
 * Exercises the gems shop through the lines of screen text that Look returns. The constructor
 * opens the shop before each test. The purchase tests switch Store.PaymentsSucceed on, click a buy
 * button and wait, then check the player's record, the captured log and the special offer.
 */
namespace Tests.Start
{
	using System.Collections.Generic;
	using GarneNia.Platform.Ads;
	using GarneNia.Platform.IAP;
	using GarneNia.Player;
	using UnityEngine;
	using UnityEngine.Advertisements;
	using UnityEngine.Purchasing;
	using Xunit;

	public sealed class ShopTests : HostTest
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with the shop already
		/// open.
		/// </summary>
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
			// Single rather than Contains: the starter pack appears exactly once, and the next
			// line shows that this one place is the special offer block.
			Assert.Single(screen, "text titleText: Starter Pack");
			Assert.Contains("text titleText: Starter Pack", this.SpecialOffer());
		}

		[Fact]
		public void BoughtStarterPackIsOfferedNoMoreAndNotSoldTwice()
		{
			List<string> log = new List<string>();
			// Captures every log message as "type: text", so the refused second purchase can be
			// found by its exact error line.
			Application.logMessageReceived += (condition, stackTrace, type) => log.Add(type + ": " + condition);
			Store.PaymentsSucceed = true;
			this.Click("buyButton#4");
			this.Wait(2f);
			// Balances taken after the first purchase; the second purchase must leave both
			// unchanged.
			int gems = LocalPlayer.Instance.Record.Gems;
			int tickets = LocalPlayer.Instance.Record.Tickets;

			Assert.True(IAPManager.Instance.TryGetItemByKey("STARTERPACK", out IAPItem pack));
			// The second purchase of the same pack goes through IAPManager directly, not through
			// the screen.
			IAPManager.Instance.Purchase(pack);
			this.Wait(2f);

			Assert.Contains("Error: Product starterpack purchase failed. Reason: DuplicateTransaction", log);
			Assert.Equal(gems, LocalPlayer.Instance.Record.Gems);
			Assert.Equal(tickets, LocalPlayer.Instance.Record.Tickets);
			this.Click("closeButton");
			// Reopening the shop shows the next product in the special offer instead of the bought
			// pack.
			this.Click("shopGemsButton");

			Assert.Contains("text titleText: 120 Gems", this.SpecialOffer());
		}

		[Fact]
		public void BoughtNoAdsStopsTheEpisodesAdsAndIsNotSoldTwice()
		{
			List<string> log = new List<string>();
			Application.logMessageReceived += (condition, stackTrace, type) => log.Add(type + ": " + condition);
			Store.PaymentsSucceed = true;
			this.Click("buyButton#3");
			this.Wait(2f);
			Assert.True(AdsManager.HasNoAds);
			this.Click("buyButton#3");
			this.Wait(2f);
			Assert.Contains("Error: Product no_ads purchase failed. Reason: DuplicateTransaction", log);
			// Only the first purchase redeems the product, so exactly one redeeming line is
			// logged.
			Assert.Single(log, line => line.StartsWith("Log: Redeeming product: no_ads"));
			this.Click("closeButton");

			this.Click("playButton#1");
			this.Wait(5f);

			// Advertisement.Shown collects the ads shown, and an episode played after buying No
			// Ads must leave it empty.
			Assert.Empty(Advertisement.Shown);
		}

		/// <summary>The lines of the shop's special offer.</summary>
		private List<string> SpecialOffer()
		{
			List<string> screen = this.Look();
			// The special offer is the "button specialOffer" line and the four lines after it. If
			// that line is missing, IndexOf returns -1 and GetRange throws.
			return screen.GetRange(screen.IndexOf("button specialOffer"), 5);
		}
	}
}
