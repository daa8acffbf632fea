/*
 * Two long walks through the second episode. The first sets met_alex in the player's global
 * parameters and checks the scene, the parameters carried in, the refusal of a profane name, and
 * the introduction card that pauses the runtime. The second resumes at e2_gift and records through
 * OnStateEnter which view shows each node. It then plays the open world's ticket location and its
 * exit prompt to the finish dialog.
 */
namespace Tests.Story
{
	using System.Collections.Generic;
	using System.Linq;
	using GarneNia.Character;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs.Story;
	using UnityEngine.EventSystems;
	using Xunit;
	using StoryRecord = GarneNia.StorySystem.StoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>
	/// The second episode through its dialogs and views: background and music, parameters from the first
	/// episode and global ones, name entry with the profanity check, the introduction card, skins; a chat in the messenger,
	/// an image choice, a line in the single story view, the open world with a ticket location, logic on the
	/// relationship, the finish.
	/// </summary>
	public sealed class SecondEpisodeTests : StoryTest
	{
		[Fact]
		public void TheBeachSetsItsSceneRefusesARudeNameAndIntroducesAlexInHisBeachLook()
		{
			// The global value shows up in the episode's controller as its met_alex int, 1.
			LocalPlayer.Instance.Record.GlobalParameters.SetInt("met_alex", 1);
			StoryRecord record = (StoryRecord)this.StartEpisode("STORY_01_EP_02");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			this.RunUntil(() => this.ShownText == "The sun is out. Alex waves from the pier.", 5f);

			Assert.Equal("bg_beach", record.Background.name);
			Assert.Equal(1, runtime.StoryController.GetInt("met_alex"));
			Assert.Equal(2f, runtime.StoryController.GetFloat("chapter"));
			Assert.Equal("beach", runtime.StoryController.GetString("answer"));
			this.Tap();
			// A profane name opens a message box, and after it is closed name_ok is false.
			this.Type("inputField", "bastard");
			this.Click("confirmButton");
			Assert.Contains("[MessageBoxDialog]", this.Look());
			this.Click("buttonPrefab(Clone)");
			Assert.False(runtime.StoryController.GetBool("name_ok"));
			Assert.Equal("music_tense", record.Music.name);
			Assert.Contains("text characterNameText: Alex", this.Look());
			// The introduction card pauses the runtime until its close button is clicked.
			Assert.True(runtime.IsPaused);
			this.Click("closeButton#2");

			this.RunUntil(() => this.ShownText == "Do you like my beach look?", 5f);
			// Slot 0 holds Alex, now in the Casual skin with a Happy expression, and the
			// controller's alex_skin string agrees.
			ICharacterRecord alex = runtime.GetCharacterAt(0);
			Assert.Equal("Casual", alex.SkinName);
			Assert.Equal("Happy", alex.ExpressionName);
			Assert.Equal("Casual", runtime.StoryController.GetString("alex_skin"));
		}

		[Fact]
		public void TheChatThePhotoAndTheTownShowInTheirViewsAndTheEpisodeEnds()
		{
			StoryRecord record = (StoryRecord)this.ResumeEpisode("STORY_01_EP_02", "e2_gift");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;
			runtime.StoryController.SetString("alex_skin", "Casual");
			List<string> shownIn = new List<string>();
			// Each entered node is logged with the view active at that moment, and the list is
			// compared in order below.
			runtime.OnStateEnter += (r, state, last) => shownIn.Add(state.UniqueName + " " + runtime.View.Name);
			this.Pick("Bring it to the shelter");
			this.Type("inputField", "Biscuit");
			this.Click("confirmButton");
			Assert.Equal("The puppy wags its tail: Biscuit.", this.ShownText);

			this.TapUntil(() => runtime.State.UniqueName == "e2_photo");
			// The true argument counts inactive speech bubbles as well, four in all.
			Assert.Equal(4, this.Manager.Find("MessengerStoryView").GetComponentsInChildren<MessengerSpeechBubble>(true).Length);
			Assert.Contains("text text: Which photo do you send?", this.Look());
			ImageChoiceDialog photos = ImageChoiceDialog.Instance;
			// Picks the sea photo by its choice's unique name, then confirms.
			ExecuteEvents.Click(photos.GetComponentsInChildren<ImageChoiceButton>().Single(b => b.Choice.UniqueName == "e2_c_photo_sea").gameObject);
			this.Click("confirmButton");
			this.TapUntil(() => runtime.State.UniqueName == "e2_town");
			Assert.Equal(new[]
			{
				"e2_puppy DialogBoxSingle", "e2_puppy_named DialogBoxSingle", "e2_chat MessengerStoryView", "e2_chat_buzz MessengerStoryView",
				"e2_chat_alex MessengerStoryView", "e2_chat_reply MessengerStoryView", "e2_chat_scroll MessengerStoryView",
				"e2_photo_view ImageChoiceDialog", "e2_photo ImageChoiceDialog", "e2_photo_sent SingleStoryRuntimeView",
				"e2_photo_reply SingleStoryRuntimeView", "e2_back DialogBoxSingle", "e2_town OpenWorldView",
			}, shownIn);

			// Visiting the pier costs one ticket and marks the location visited on the record.
			int tickets = LocalPlayer.Instance.Record.Tickets;
			this.Click("buttonPrefab(Clone)");
			this.Click("thumbnailPrefab(Clone)");
			this.RunUntil(() => runtime.State.UniqueName == "e2_pier", 5f);
			Assert.Equal(tickets - 1, LocalPlayer.Instance.Record.Tickets);
			Assert.True(record.HasVisitedLocation("Pier"));
			this.TapUntil(() => runtime.State.UniqueName == "e2_town");
			this.Click("buttonPrefab(Clone)");
			// Back in town, only one thumbnail is left after the pier visit.
			Assert.Single(this.Look(), "button thumbnailPrefab(Clone)");
			this.Click("exitButton");
			Assert.Contains("text messageText: If you leave now, the places you have not visited stay unseen and the story goes on.", this.Look());
			// Confirms leaving the open world, after which the story runs to its end.
			this.Click("buttonPrefab(Clone)#1");
			this.TapUntil(() => record.Runtime == null);

			Assert.Contains("[StoryFinishDialog]", this.Look());
			// At the finish the record holds no characters, while Alex's nickname stays on the
			// player's stored character.
			Assert.Equal(0, record.GetNumCharacters());
			Assert.Equal("Character.AlexBeach", ((ICharacterRecord)LocalPlayer.Instance.Record.Characters.FindFirst(c => c.Settings.name == "AlexCharacter")).NickName);
		}
	}
}
