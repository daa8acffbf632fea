namespace Tests.Story
{
	using System;
	using System.Linq;
	using System.Reflection;
	using elbeRo.UI.Window;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.StoryStateMachine;
	using StoryTime.StoryStateMachine.Nodes;
	using StoryTime.StoryStateMachine.View;
	using Tests.Start;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	/// <summary>The host's scene after a first start (the player loaded, the hub open); episodes started as the game starts them, shown in the scene's story view.</summary>
	public abstract class StoryTest : HostTest
	{
		protected Transform Manager
		{
			get { return MenuManager.Instance.transform; }
		}

		protected DialogBoxSingle View
		{
			get { return DialogBoxSingle.Instance; }
		}

		/// <summary>The line the player reads: in the text box, or in a character's bubble.</summary>
		protected string ShownText
		{
			get { return this.View.GetComponentsInChildren<TextView>().Select(view => StoryTest.Get<Text>(view, "text").text).FirstOrDefault(); }
		}

		/// <summary>The texts of the choice buttons on screen.</summary>
		protected string[] ShownChoices
		{
			get { return this.View.GetComponentsInChildren<TextChoiceButton>().Select(b => StoryTest.Get<Text>(b, "text").text).ToArray(); }
		}

		/// <summary>Taps the screen, as the player does to go on.</summary>
		protected void Tap()
		{
			this.Click("blocker");
		}

		/// <summary>Taps the screen until the condition holds.</summary>
		protected void TapUntil(Func<bool> condition)
		{
			for (int taps = 0; !condition(); taps++)
			{
				Xunit.Assert.True(taps < 10, "still waiting after 10 taps");
				this.Tap();
			}
		}

		/// <summary>Taps the choice button that shows the text.</summary>
		protected void Pick(string text)
		{
			ExecuteEvents.Click(this.View.GetComponentsInChildren<TextChoiceButton>().Single(b => StoryTest.Get<Text>(b, "text").text == text).gameObject);
			Engine.Frame(0.1f);
		}

		private static FieldInfo Field(Type type, string name)
		{
			return type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) ?? StoryTest.Field(type.BaseType, name);
		}

		protected static T Get<T>(object target, string name)
		{
			return (T)StoryTest.Field(target.GetType(), name).GetValue(target);
		}

		/// <summary>Starts the episode as the game does, from the player's record of it.</summary>
		protected GarneNia.StorySystem.IStoryRecord StartEpisode(string key)
		{
			EpisodeMetadata episode = EconomySettings.Instance.GetMetadata<EpisodeMetadata>(key);
			GarneNia.StorySystem.IStoryRecord record = LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(episode);
			StoryRuntimeManager.StartStory(record);
			return record;
		}

		/// <summary>Starts the episode from a record saved at the node, with the story view open.</summary>
		protected GarneNia.StorySystem.IStoryRecord ResumeEpisode(string key, string node)
		{
			EpisodeMetadata episode = EconomySettings.Instance.GetMetadata<EpisodeMetadata>(key);
			GarneNia.StorySystem.IStoryRecord record = LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(episode);
			record.SetState(((StoryController)record.StoryController).Story.FindStateByName(node));
			record.AddView(this.View);
			StoryRuntimeManager.StartStory(record);
			return record;
		}

		/// <summary>Selects the choice of the current node, as a tap on its button does.</summary>
		protected void Choose(GarneNia.StorySystem.StoryRuntime runtime, string choice)
		{
			runtime.SelectChoice(((IChoiceNode)runtime.State).GetValidChoices().Single(c => c.UniqueName == choice));
		}
	}
}
