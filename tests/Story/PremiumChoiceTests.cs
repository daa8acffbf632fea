/*
 * Tests premium choices at the gift node of the second episode. The first test adds 5 gems with a
 * BaaS AddCurrencyBalanceRequest and picks the ad-backed choice: an ad is shown, gems fall to 0,
 * tickets to 2, and the choice's inventory item appears. The second test has 20 gems but no
 * tickets, so nothing is spent or granted and a message box gives the reason.
 */
namespace Tests.Story
{
	using GarneNia.Platform;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using UnityEngine;
	using UnityEngine.Advertisements;
	using UnityEngine.UI;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;

	/// <summary>A premium choice unlocked by an ad and bought through the BaaS, and one refused for want of tickets.</summary>
	public sealed class PremiumChoiceTests : StoryTest
	{
		[Fact]
		public void APremiumChoiceWithAnAdIsShownTheAdThenBoughtAndTaken()
		{
			bool paid = false;
			// The callback only flags completion, and RunUntil waits up to 5 s for it.
			RequestManager.SendRequest(new AddCurrencyBalanceRequest(LocalPlayer.Instance, GarneNia.Player.Currency.Gems, 5), request => paid = true);
			this.RunUntil(() => paid, 5f);
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_gift");
			Engine.Frame(0.1f);
			Assert.Equal("Alex found a puppy. What now?", this.ShownText);
			Assert.Equal(new[] { "Adopt the puppy", "Bring it to the shelter", "Alex, you are cute with a puppy." }, this.ShownChoices);

			this.Pick("Adopt the puppy");
			this.RunUntil(() => record.Runtime.State.UniqueName == "e2_puppy", 5f);

			// A single entry, null, is recorded for the ad shown.
			Assert.Equal(new string[] { null }, Advertisement.Shown);
			Assert.Equal(0, LocalPlayer.Instance.Record.Gems);
			Assert.Equal(2, LocalPlayer.Instance.Record.Tickets);
			Assert.NotNull(EconomySettings.Instance.GetPlayerInventoryItem<PremiumChoicePlayerInventoryItem>("PC_STORY_01_IMAGE_ITEM"));
		}

		[Fact]
		public void APremiumChoiceTheTicketsDoNotCoverIsRefusedWithAMessage()
		{
			// Gems are ample, so the refusal can come only from having zero tickets.
			LocalPlayer.Instance.SetGems(20);
			LocalPlayer.Instance.SetTickets(0);
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_gift");
			Engine.Frame(0.1f);

			this.Pick("Adopt the puppy");
			Engine.Run(1f);

			Assert.Equal("e2_gift", record.Runtime.State.UniqueName);
			Assert.Empty(Advertisement.Shown);
			Assert.Equal(20, LocalPlayer.Instance.Record.Gems);
			Assert.Equal(elbeRo.Localization.Localizer.Get("MessageBox.Message.InsufficientTickets"), this.Manager.Find("MessageBoxDialog/messageText").GetComponent<Text>().text);
			Assert.Null(EconomySettings.Instance.GetPlayerInventoryItem<PremiumChoicePlayerInventoryItem>("PC_STORY_01_IMAGE_ITEM"));
		}
	}
}
