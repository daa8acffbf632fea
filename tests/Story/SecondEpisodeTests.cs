namespace Tests.Story
{
	using System.Collections.Generic;
	using System.Linq;
	using GarneNia.Character;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.StoryStateMachine;
	using StoryTime.StoryStateMachine.Nodes;
	using StoryTime.StoryStateMachine.View;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using Xunit;
	using elbeRo.UI.Window;
	using StoryRecord = GarneNia.StorySystem.StoryRecord;
	using StoryRuntime = GarneNia.StorySystem.StoryRuntime;

	/// <summary>
	/// Jobs 14, 16-25: the second episode through its dialogs: shutter, background and music, parameters from the
	/// first episode and global ones, name entry with the profanity check, the introduction card, skins,
	/// customization, the timed choice left to run out, a chat in the messenger, an image choice, a line in the single
	/// story view, the open world with a ticket location, logic on the relationship, and the finish.
	/// </summary>
	public sealed class SecondEpisodeTests : StoryTest
	{
		[Fact]
		public void TheBeachEpisodePlaysThroughItsDialogsAndKeepsWhatThePlayerChose()
		{
			OpenWorldView world = this.AddDialog<OpenWorldView>("OpenWorldView");
			StoryTest.Set(world, "viewControllers", new ViewController[0]);
			GameObject fade = new GameObject("fade");
			fade.transform.SetParent(world.transform);
			fade.AddComponent<Fade>();
			OpenWorldLocation pier = this.AddLocation(world, "Pier");
			LocalPlayer.Instance.Record.GlobalParameters.SetInt("met_alex", 1);
			bool unlocked = false;
			LocalPlayer.Instance.UnlockEpisode(EconomySettings.Instance.GetMetadata<EpisodeMetadata>("STORY_01_EP_02"), done => unlocked = done);
			this.RunUntil(() => unlocked, 5f);
			Assert.Equal(2, LocalPlayer.Instance.Record.Tickets);
			StoryRecord record = (StoryRecord)this.StartEpisode("STORY_01_EP_02");
			StoryRuntime runtime = (StoryRuntime)record.Runtime;

			this.RunUntil(() => runtime.State.UniqueName == "e2_name", 5f);
			Assert.Equal("bg_beach", record.Background.name);
			Assert.Equal(1, runtime.StoryController.GetInt("met_alex"));
			Assert.Equal(2f, runtime.StoryController.GetFloat("chapter"));
			Assert.Equal("beach", runtime.StoryController.GetString("answer"));
			Engine.Run(1f);
			Assert.Equal("music_tense", record.Music.name);

			this.Type("InputMessageBox", "bastard");
			Assert.True(MenuManager.Instance.GetModalDialog("MessageBoxDialog").IsActive);
			this.ClickMessageBoxButton(0);
			Assert.False(runtime.StoryController.GetBool("name_ok"));
			Assert.Equal("e2_introduce", runtime.State.UniqueName);
			Assert.True(runtime.IsPaused);
			ExecuteEvents.Click(this.Manager.transform.Find("CharacterIntroductionDialog/closeButton").gameObject);
			this.RunUntil(() => runtime.State.UniqueName == "e2_look", 5f);

			ICharacterRecord alex = (ICharacterRecord)runtime.GetCharacterAt(0);
			Assert.Equal("Casual", alex.SkinName);
			Assert.Equal("Happy", alex.ExpressionName);
			Assert.Equal("Casual", runtime.StoryController.GetString("alex_skin"));
			this.Choose(runtime, "e2_c_long_hair");
			this.Choose(runtime, "e2_c_red");
			this.Choose(runtime, "e2_c_avatar_male");
			Assert.Equal("player_male_avatar", LocalPlayer.Instance.Record.PlayerCharacterRecord.Avatar.name);

			Assert.Equal("e2_hurry", runtime.State.UniqueName);
			Engine.Run(5.5f);
			Assert.Equal("e2_gift", runtime.State.UniqueName);
			Assert.Equal(20f, LocalPlayer.Instance.Record.PlayerCharacterRecord.GetRelationshipTo(alex));
			Assert.Equal(new[] { "e2_c_adopt", "e2_c_shelter", "e2_c_flirt" }, ((IChoiceNode)runtime.State).GetValidChoices().Select(c => c.UniqueName));
			this.Choose(runtime, "e2_c_shelter");
			this.Type("InputMessageBox", "Biscuit");
			Assert.Equal("The puppy wags its tail: Biscuit.", ((ITextNode)runtime.State).GetLocalizedText());

			List<string> shownIn = new List<string>();
			runtime.OnStateEnter += (r, state, last) => shownIn.Add(state.UniqueName + " " + runtime.View.Name);
			this.RunUntil(() => runtime.State.UniqueName == "e2_photo", 5f);
			Assert.Equal(4, this.Manager.transform.Find("MessengerStoryView").GetComponentsInChildren<MessengerSpeechBubble>(true).Length);
			ImageChoiceDialog photos = (ImageChoiceDialog)MenuManager.Instance.GetModalDialog("ImageChoiceDialog");
			Assert.Equal("Which photo do you send?", StoryTest.Get<Text>(photos, "text").text);
			ExecuteEvents.Click(photos.GetComponentsInChildren<ImageChoiceButton>().Single(b => b.Choice.UniqueName == "e2_c_photo_sea").gameObject);
			ExecuteEvents.Click(StoryTest.Get<GameObject>(photos, "confirmButton"));
			this.RunUntil(() => runtime.State.UniqueName == "e2_town", 5f);
			Assert.Equal(new[]
			{
				"e2_chat MessengerStoryView", "e2_chat_buzz MessengerStoryView", "e2_chat_alex MessengerStoryView",
				"e2_chat_reply MessengerStoryView", "e2_chat_scroll MessengerStoryView", "e2_photo_view ImageChoiceDialog",
				"e2_photo ImageChoiceDialog", "e2_photo_sent SingleStoryRuntimeView", "e2_photo_reply SingleStoryRuntimeView",
				"e2_back DialogBoxSingle", "e2_town OpenWorldView",
			}, shownIn);
			int tickets = LocalPlayer.Instance.Record.Tickets;
			OpenWorldCharacterThumbnail alexAtThePier = pier.GetComponentInChildren<OpenWorldCharacterThumbnail>();
			Assert.NotNull(alexAtThePier);
			ExecuteEvents.Click(alexAtThePier.gameObject);
			this.RunUntil(() => runtime.State.UniqueName == "e2_pier", 5f);
			Assert.Equal(tickets - 1, LocalPlayer.Instance.Record.Tickets);
			Assert.True(record.HasVisitedLocation("Pier"));
			this.RunUntil(() => runtime.State.UniqueName == "e2_town", 5f);
			Assert.Empty(pier.GetComponentsInChildren<OpenWorldCharacterThumbnail>());

			GameObject exit = StoryTest.Get<GameObject>(world, "exitButton");
			Assert.True(exit.activeSelf);
			this.ClickMessageBoxButton(0);
			Engine.Run(1f);
			ExecuteEvents.Click(exit);
			Engine.Frame(0.1f);
			Assert.Equal("Confirm exit villa", this.Manager.transform.Find("MessageBoxDialog/messageText").GetComponent<Text>().text);
			this.ClickMessageBoxButton(0);
			this.RunUntil(() => record.Runtime == null, 10f);

			Assert.True(record.IsFinished);
			Assert.Equal("e2_end", ((StoryController)runtime.StoryController).Story.FindNode(record.CurrentStateUniqueHash).UniqueName);
			Assert.Equal(0, record.GetNumCharacters());
			Assert.Equal("Character.AlexBeach", alex.NickName);
		}

		private OpenWorldLocation AddLocation(OpenWorldView world, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(world.transform);
			OpenWorldLocation location = SceneWiring.AddComponent<OpenWorldLocation>(go);
			StoryTest.Set(location, "locationName", name);
			GameObject thumbnail = StoryTest.Get<GameObject>(location, "thumbnailPrefab");
			SceneWiring.AddComponent<elbeRo.UI.UGUI.UGUIEventListener>(thumbnail);
			SceneWiring.AddComponent<OpenWorldCharacterThumbnail>(thumbnail);
			StoryTest.Get<System.Collections.Generic.List<OpenWorldLocation>>(world, "locations").Add(location);
			return location;
		}

		/// <summary>The view's fade in and out, as its scene has it.</summary>
		private sealed class Fade : elbeRo.UI.Transition.AbstractTransition
		{
			protected override void Apply(float progress)
			{
			}
		}

		private void ClickMessageBoxButton(int index)
		{
			ExecuteEvents.Click(this.Manager.transform.Find("MessageBoxDialog/buttonLayoutGroup").GetChild(index).gameObject);
			Engine.Frame(0.1f);
		}

		private void Type(string dialog, string text)
		{
			this.Manager.transform.Find(dialog + "/inputField").GetComponent<InputField>().text = text;
			ExecuteEvents.Click(this.Manager.transform.Find(dialog + "/confirmButton").gameObject);
			Engine.Frame(0.1f);
		}
	}
}
