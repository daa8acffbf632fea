/*
 * Covers two choice rules in the second episode: saving the player after a run of choices, and a
 * timed choice that runs out. Saving is checked by loading the stored record with
 * LocalPlayer.LoadRecord and comparing its avatar and the episode's stored node with the live
 * runtime.
 */
namespace Tests.Story
{
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.StorySystem.Views;
	using UnityEngine;
	using UnityEngine.UI;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>The player saved every fifth choice; a timed choice counts down and takes its default.</summary>
	public sealed class ChoiceRuleTests : StoryTest
	{
		[Fact]
		public void EveryFifthChoiceSavesThePlayer()
		{
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_look");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			this.Choose(runtime, "e2_c_long_hair");
			this.Choose(runtime, "e2_c_red");
			this.Choose(runtime, "e2_c_avatar_male");
			this.RunUntil(() => runtime.State.UniqueName == "e2_wet", 6f);
			this.Tap();
			Assert.Equal("e2_gift", runtime.State.UniqueName);
			// The stored record still has the female avatar although male was picked above, so no
			// save has happened yet.
			Assert.Equal("player_female_avatar", LocalPlayer.LoadRecord().PlayerCharacterRecord.Avatar.name);

			// This choice triggers the save: afterwards the stored avatar is the male one.
			this.Choose(runtime, "e2_c_shelter");

			IPlayerRecord saved = LocalPlayer.LoadRecord();
			Assert.Equal("player_male_avatar", saved.PlayerCharacterRecord.Avatar.name);
			IStoryRecord savedEpisode = saved.Stories.LoadOrCreateRecord(EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_02"));
			// The stored episode points at the node the runtime is on now, compared by hash.
			Assert.Equal(runtime.State.GuidHash, savedEpisode.CurrentStateUniqueHash);
		}

		[Fact]
		public void ATimedChoiceShowsItsCountdownAndTakesTheDefaultAtZero()
		{
			IStoryRecord record = this.ResumeEpisode("STORY_01_EP_02", "e2_hurry");
			Engine.Frame(0.1f);
			TimedChoiceView timer = this.View.GetComponentInChildren<TimedChoiceView>();
			Text seconds = StoryTest.Get<Text>(timer, "timeText");
			Image progress = StoryTest.Get<Image>(timer, "timeProgress");

			Assert.Equal("A wave is coming! Quick!", this.ShownText);
			Assert.Equal(new[] { "Jump!", "Run!" }, this.ShownChoices);
			Assert.True(timer.gameObject.activeSelf);
			// The countdown starts at 5. After 2 s it reads 3, and the fill is between 0.55 and
			// 0.6, around 3 of 5 seconds, or 0.6.
			Assert.Equal("5", seconds.text);
			Engine.Run(2f);
			Assert.Equal("3", seconds.text);
			Assert.InRange(progress.fillAmount, 0.55f, 0.6f);

			// Within the remaining seconds the default is taken. The episode moves to e2_wet with
			// no timed choice and no choice buttons left.
			this.RunUntil(() => this.ShownText == "We are soaked! Ha!", 4f);
			Assert.Equal("e2_wet", record.Runtime.State.UniqueName);
			Assert.False(((StoryRuntime)record.Runtime).HasTimedChoice);
			Assert.Empty(this.ShownChoices);
		}
	}
}
