namespace Tests.Story
{
	using System.Linq;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using StoryTime.StoryStateMachine;
	using StoryTime.StoryStateMachine.Nodes;
	using UnityEngine;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>The first episode of the shipped story, started as the game starts it, with no node views.</summary>
	public sealed class EpisodeTests : StoryTest
	{
		[Fact]
		public void AnEpisodeOfTheShippedStoryPlaysFromItsFirstTextToItsEnd()
		{
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			Assert.Equal("e1_intro", runtime.State.UniqueName);

			Engine.Frame(0.1f);
			Assert.Equal("e1_pick_character", runtime.State.UniqueName);
			this.Choose(runtime, "e1_c_female");
			this.RunUntil(() => runtime.State.UniqueName == "e1_question", 5f);
			Assert.Equal(new[] { "e1_c_kind", "e1_c_rude", "e1_c_premium" }, ((IChoiceNode)runtime.State).GetValidChoices().Select(c => c.UniqueName));
			this.Choose(runtime, "e1_c_kind");
			this.RunUntil(() => record.Runtime == null, 10f);

			Assert.True(((GarneNia.StorySystem.StoryRecord)record).IsFinished);
			Assert.Equal("e1_end", ((StoryController)record.StoryController).Story.FindNode(record.CurrentStateUniqueHash).UniqueName);
		}

		[Fact]
		public void AnEpisodeSavedMidwayResumesAtTheSameNodeWithTheSameParameters()
		{
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			Engine.Frame(0.1f);
			this.Choose(runtime, "e1_c_male");
			this.RunUntil(() => runtime.State.UniqueName == "e1_question", 5f);
			this.Choose(runtime, "e1_c_rude");
			Assert.Equal("e1_rude", runtime.State.UniqueName);
			LocalPlayer.Instance.Save();
			StoryRuntimeManager.StopStory(runtime);

			LocalPlayer.Instance.Load();
			this.RunUntil(() => LocalPlayer.Instance.IsInitialized, 30f);
			StoryTime.Characters.ICharacterRecord saved = LocalPlayer.Instance.Record.Characters.FindFirst(c => c.Settings.name == "AlexCharacter");
			Assert.Equal(-10f, LocalPlayer.Instance.Record.PlayerCharacterRecord.GetRelationshipTo((GarneNia.Character.ICharacterRecord)saved));
			IStoryRecord resumed = this.StartEpisode("STORY_01_EP_01");

			Assert.NotSame(record, resumed);
			StoryRuntime again = (StoryRuntime)resumed.Runtime;
			Assert.Equal("e1_rude", again.State.UniqueName);
			Assert.Equal(0, again.StoryController.GetInt("affinity"));
			Assert.Equal("rude", again.StoryController.GetString("answer"));
			Assert.False(again.StoryController.GetBool("kind"));
			Assert.Equal(StoryTime.Characters.Gender.Male, LocalPlayer.Instance.GetGender());
			GarneNia.Character.ICharacterRecord alex = (GarneNia.Character.ICharacterRecord)again.FindFirstCharacter(c => c.Tag == "NPC").Record;
			Assert.Equal("AlexCharacter", alex.Settings.name);
			Assert.Same(LocalPlayer.Instance.Record.PlayerCharacterRecord, again.FindFirstCharacter(c => c.Tag == "Player").Record);

		}
	}
}
