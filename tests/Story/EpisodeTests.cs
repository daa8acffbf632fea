/*
 * Plays the first episode to the rude answer, then saves the player, stops the story, reloads the
 * player and starts the same episode again. The new record is a different object, yet it resumes
 * at e1_rude. It has the same affinity, answer and kind parameters, the gender from the Joe pick,
 * Alex as the NPC and the stored relationship of -10.
 */
namespace Tests.Story
{
	using GarneNia.Player;
	using StoryTime.StoryStateMachine;
	using UnityEngine;
	using Xunit;
	using IStoryRecord = GarneNia.StorySystem.IStoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>An episode saved midway and resumed.</summary>
	public sealed class EpisodeTests : StoryTest
	{
		[Fact]
		public void AnEpisodeSavedMidwayResumesAtTheSameNodeWithTheSameParameters()
		{
			IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			Engine.Frame(0.1f);
			this.Tap();
			this.Pick("Joe");
			this.Type("inputField", "Sam");
			this.Click("confirmButton");
			this.Tap();
			this.Tap();
			this.Pick("You are dripping on my table.");
			Assert.Equal("e1_rude", runtime.State.UniqueName);
			LocalPlayer.Instance.Save();
			// Stopping the runtime before the reload makes the next StartEpisode build a new
			// record from the loaded data.
			StoryRuntimeManager.StopStory(runtime);

			LocalPlayer.Instance.Load();
			// The reload is waited on through IsInitialized, for up to 30 seconds of run time.
			this.RunUntil(() => LocalPlayer.Instance.IsInitialized, 30f);
			// The stored character is found as a StoryTime record and cast to the GarneNia type
			// that GetRelationshipTo takes.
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
			GarneNia.Character.ICharacterRecord alex = again.FindFirstCharacter(c => c.Tag == "NPC").Record;
			Assert.Equal("AlexCharacter", alex.Settings.name);
			// Same object: the player character in the story is the record LocalPlayer holds.
			Assert.Same(LocalPlayer.Instance.Record.PlayerCharacterRecord, again.FindFirstCharacter(c => c.Tag == "Player").Record);
		}
	}
}
