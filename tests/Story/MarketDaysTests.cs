/*
 * Plays one episode through taps and a single choice, checking the lines shown, the player's
 * avatar and the dialog left when the story ends.
 */
namespace Tests.Story
{
	using GarneNia.Platform;
	using GarneNia.Character.Customization;
	using GarneNia.Player;
	using UnityEngine;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;

	/// <summary>The second story's episode: tokens in its lines, the player's new look, a trigger and a number that pick Alex's answer, and the exit at its end.</summary>
	public sealed class MarketDaysTests : StoryTest
	{
		[Fact]
		public void TheMarketEpisodeFillsItsTokensGivesThePlayerANewLookAndExitsToTheFinishDialog()
		{
			// The player starts as the male character with long hair, so the female body and short
			// hair asserted below come from the episode.
			LocalPlayer.Instance.SetPlayerCharacter(GameSettings.Instance.PlayerMaleCharacter);
			LocalPlayer.Instance.Record.PlayerCharacterRecord.Controller.SetCustomization("Default", "Hair", Resources.Load<CustomizationSettings>("hair_long"));
			IStoryRecord record = this.StartEpisode("STORY_02_EP_01");
			this.RunUntil(() => this.ShownText == "Sunday at the market. Alex sells shells for 2.50 each.", 5f);
			this.Tap();
			Assert.Equal("I found 12 shells this morning!", this.ShownText);

			this.TapUntil(() => this.ShownText == "Short hair and freckles. I like it!");
			Assert.Contains(this.Look(), line => line.StartsWith("avatar playerAvatar:") && line.Contains("player_female_body_default") && line.Contains("Hair hair_short"));
			this.Tap();
			this.Pick("Sell it");
			this.TapUntil(() => this.ShownText == "We sold the big one! Ice cream is on me.");
			// The record's Runtime is null once the episode has run out, which is when the finish
			// dialog should be open.
			this.TapUntil(() => record.Runtime == null);

			Assert.Contains("[StoryFinishDialog]", this.Look());
		}
	}
}
