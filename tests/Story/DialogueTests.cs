namespace Tests.Story
{
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using StoryTime.StoryStateMachine;
	using UnityEngine;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>Jobs 1, 4, 5, 13: lines shown in the story view, gendered for the chosen player character; choices.</summary>
	public sealed class DialogueTests : StoryTest
	{
		[Fact]
		public void TheStoryViewShowsEachLineForTheChosenCharacterAndOffersTheChoices()
		{
			this.AddNodeViews();
			EpisodeMetadata episode = EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_01");
			IStoryRecord record = LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(episode);
			StoryRuntimeManager.StartStory(record);
			Engine.Frame(0.1f);

			Assert.Equal("A rainy morning. The cafe smells of coffee.", this.ShownText);
			this.Tap();
			Assert.Equal("Who are you today?", this.ShownText);
			Assert.Equal(new[] { "Josie", "Joe" }, this.ShownChoices);
			this.Pick("Joe");
			Assert.Equal("Hi! Is this seat free, mister?", this.ShownText);
		}
	}
}
