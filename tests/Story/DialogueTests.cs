namespace Tests.Story
{
	using GarneNia.Character;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using StoryTime.StoryStateMachine;
	using UnityEngine;
	using UnityEngine.EventSystems;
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
			Assert.Equal("Alex", this.ShownName);
			this.Tap();
			Assert.Equal("Sure, sit down. I am Joe.", this.ShownText);
			this.Tap();
			Assert.Equal(new[] { "Nice umbrella!", "You are dripping on my table.", "Buy Alex a coffee." }, this.ShownChoices);

			// The premium choice costs 5 of the 10 gems the player starts with; the BaaS sells it.
			this.Pick("Buy Alex a coffee.");
			this.RunUntil(() => this.ShownText == "A coffee for me? You are the best!", 5f);
			Assert.Equal(5, LocalPlayer.Instance.Record.Gems);
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			ICharacterRecord alex = (ICharacterRecord)runtime.FindFirstCharacter(c => c.Tag == "NPC").Record;
			Assert.Equal("Casual", alex.SkinName);
			Assert.Equal("Happy", alex.ExpressionName);
			Assert.True(LocalPlayer.Instance.Record.PlayerCharacterRecord.IsPlayer);
			Assert.Equal(20f, LocalPlayer.Instance.Record.PlayerCharacterRecord.GetRelationshipTo(alex));
			Assert.Equal(3, runtime.StoryController.GetInt("affinity"));

			this.Tap();
			this.RunUntil(() => this.ShownText == "Alex smiles and writes a number on a napkin.", 1f);
			this.Tap();
			this.RunUntil(() => record.Runtime == null, 5f);
			Assert.True(((GarneNia.StorySystem.StoryRecord)record).IsFinished);
			Assert.Equal(1, LocalPlayer.Instance.Record.GlobalParameters.GetInt("met_alex"));
		}

		[Fact]
		public void APremiumChoiceTheGemsDoNotCoverIsRefusedWithAMessage()
		{
			this.AddNodeViews();
			LocalPlayer.Instance.SetGems(3);
			GarneNia.StorySystem.IStoryRecord record = this.StartEpisode("STORY_01_EP_01");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			Engine.Frame(0.1f);
			this.Tap();
			this.Pick("Josie");
			this.Tap();
			this.Tap();

			this.Pick("Buy Alex a coffee.");
			Engine.Run(1f);

			Assert.Equal("e1_question", runtime.State.UniqueName);
			Assert.Equal(3, LocalPlayer.Instance.Record.Gems);
			Assert.Equal(elbeRo.Localization.Localizer.Get("MessageBox.Message.InsufficientGems"), this.Manager.transform.Find("MessageBoxDialog/messageText").GetComponent<UnityEngine.UI.Text>().text);
			ExecuteEvents.Click(this.Manager.transform.Find("MessageBoxDialog/buttonLayoutGroup").GetChild(1).gameObject);
			this.Pick("Nice umbrella!");
			this.RunUntil(() => this.ShownText == "Thanks! It was my grandmother's.", 1f);
		}
	}
}
