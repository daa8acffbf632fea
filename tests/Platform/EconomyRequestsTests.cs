/*
 * Each test sends one request through Run, which runs frames until its callback fires, then checks
 * what the economy settings and the player's record hold. The player is new on a fresh server.
 */
namespace Tests.Platform
{
	using System.Linq;
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Request;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using Xunit;
	using Currency = GarneNia.Player.Currency;

	public sealed class EconomyRequestsTests : PlatformTest
	{
		private static EpisodeMetadata Episode(string key)
		{
			return EconomySettings.Instance.GetMetadata<EpisodeMetadata>(key);
		}

		[Fact]
		public void CatalogSyncFillsTheEconomySettingsAndItsCache()
		{
			// Makes Instance build the settings again, so the checks read a freshly built instance
			// rather than the one the start left.
			EconomySettings.ResetInstance();
			EconomySettings economy = EconomySettings.Instance;

			Assert.Equal("catalog-1", economy.Version);
			StoryMetadata story = economy.GetAllMetadata<StoryMetadata>().First();
			Assert.Equal("STORY_01", story.Key);
			Assert.Equal(new[] { "STORY_01_EP_01", "STORY_01_EP_02" }, story.EpisodeMetadata.Select(e => e.Key));
			Assert.Equal(1, story.EpisodeMetadata[1].Cost);
			Assert.Equal("TICKETS", economy.GetCurrency(Currency.Tickets).Key);
			Assert.NotNull(economy.GetCurrency(Currency.Gems));
			Assert.NotNull(economy.GetRealMoneyPurchase("GEMS_PACK_SMALL"));
			Assert.NotNull(economy.GetVirtualPurchase("TICKET_FOR_GEMS"));
			Assert.Equal(5, economy.GetMetadata<PremiumChoiceMetadata>("PC_STORY_01_TEXT").GemCost);
		}

		[Fact]
		public void PremiumChoiceWithTooFewGemsFailsWithTheServersError()
		{
			PremiumChoiceMetadata choice = EconomySettings.Instance.GetMetadata<PremiumChoiceMetadata>("PC_STORY_01_IMAGE");

			PurchasePremiumChoiceRequest request = new PurchasePremiumChoiceRequest(LocalPlayer.Instance, choice);
			this.Run(request);

			// The choice costs 15 gems and the player holds 10, so the request fails, the gems
			// stay at 10 and no inventory item is added.
			Assert.Equal("Not enough GEMS: 15 needed, 10 held.", request.Error);
			Assert.Equal(10, LocalPlayer.Instance.Record.Gems);
			Assert.Null(EconomySettings.Instance.GetPlayerInventoryItem<PremiumChoicePlayerInventoryItem>("PC_STORY_01_IMAGE_ITEM"));
		}

		[Fact]
		public void TicketsReplenishOnceTheirTimeHasPassed()
		{
			// Unlocking the second episode spends its cost of 1 ticket: a replenish right after
			// leaves 2, and only once the replenish time is shifted by -1800 does the count reach
			// 3.
			this.Run(new UnlockEpisodeRequest(LocalPlayer.Instance, Episode("STORY_01_EP_02")));

			this.Run(new ReplenishCurrencyRequest(LocalPlayer.Instance, Currency.Tickets));
			Assert.Equal(2, LocalPlayer.Instance.Record.Tickets);

			this.Run(new ModifyTicketReplenishTime(LocalPlayer.Instance, -1800));
			Assert.Equal(3, LocalPlayer.Instance.Record.Tickets);
		}

		[Fact]
		public void ABundleMissingAtTheAppMetadatasAddressFailsTheBundleRequest()
		{
			AssetBundleRequest request = new AssetBundleRequest("missing");
			this.Run(request);

			// The error names the key and then the address that was looked at.
			Assert.StartsWith("No asset bundle missing at ", request.Error);
		}
	}
}
