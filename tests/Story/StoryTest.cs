namespace Tests.Story
{
	using System;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using elbeRo.UI.Window;
	using GarneNia.Platform.Notifications;
	using GarneNia.Platform.Social;
	using GarneNia.Platform;
	using GarneNia.Platform.Data;
	using GarneNia.Player;
	using StoryTime.StoryStateMachine;
	using StoryTime.StoryStateMachine.Nodes;
	using GarneNia.Rendering;
	using GarneNia.UI.Dialogs;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.StoryStateMachine.View;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using ChoiceView = GarneNia.StorySystem.Views.ChoiceView;

	/// <summary>
	/// The first scene as far as stories need it (the menu manager with the story views and the dialogs, the
	/// background manager), then a player logged in to the BaaS stand-in with the shipped bundles loaded.
	/// </summary>
	public abstract class StoryTest : GameTest
	{
		protected StoryTest()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
			{
				dir = dir.Parent;
			}

			Resources.Root = Path.Combine(dir.FullName, "src", "Resources");
			this.Manager = new GameObject("MenuManager");
			SceneWiring.AddComponent<MenuManager>(this.Manager);
			this.View = this.AddDialog<DialogBoxSingle>("DialogBoxSingle");
			this.SetViewControllers();
			CharacterGroupList characters = StoryTest.Get<CharacterGroupList>(this.View, "characterGroupList");
			SceneWiring.AddComponent<CharacterGroupListItem>(StoryTest.Get<GameObject>(characters, "characterPrefab"));
			this.AddStoryViews();
			this.AddDialog<ShutterMask>("ShutterMask");
			this.AddDialog<ProgressDialog>("ProgressDialog");
			this.AddDialog<MessageBoxDialog>("MessageBoxDialog");
			this.AddDialog<InputMessageBox>("InputMessageBox");
			this.AddDialog<CharacterIntroductionDialog>("CharacterIntroductionDialog");
			this.AddDialog<StoryFinishDialog>("StoryFinishDialog");
			this.AddDialog<SyncCloudDialog>("SyncCloudDialog");
			SceneWiring.AddComponent<NotificationsManager>(new GameObject("NotificationsManager"));
			SceneWiring.AddComponent<AchievementsManager>(new GameObject("AchievementsManager"));
			SceneWiring.AddComponent<BackgroundManager>(new GameObject("BackgroundManager"));

			LocalPlayer.Instance.Load();
			this.RunUntil(() => LocalPlayer.Instance.IsInitialized, 30f);
		}

		protected GameObject Manager { get; private set; }

		protected DialogBoxSingle View { get; private set; }

		public override void Dispose()
		{
			LocalPlayer.Instance.Shutdown();
			base.Dispose();
		}

		protected T AddDialog<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(this.Manager.transform);
			return SceneWiring.AddComponent<T>(go);
		}

		/// <summary>
		/// The other story views that the story switches to, as the scene holds them, with no node views: the single story
		/// view with its character bar, the messenger with its speech bubbles, the image choices with their buttons.
		/// </summary>
		private void AddStoryViews()
		{
			SingleStoryRuntimeView single = this.AddDialog<SingleStoryRuntimeView>("SingleStoryRuntimeView");
			StoryTest.Set(single, "viewControllers", new ViewController[0]);
			SceneWiring.AddComponent<CharacterGroupListItem>(StoryTest.Get<GameObject>(StoryTest.Get<CharacterGroupList>(single, "characterGroupList"), "characterPrefab"));
			MessengerStoryView messenger = this.AddDialog<MessengerStoryView>("MessengerStoryView");
			StoryTest.Set(messenger, "viewControllers", new ViewController[0]);
			foreach (string bubble in new[] { "speechBubblePrefab", "speechBubblePlayerPrefab", "speechBubbleNarratorPrefab" })
			{
				StoryTest.Set(SceneWiring.AddComponent<MessengerSpeechBubble>(StoryTest.Get<GameObject>(messenger, bubble)), "viewController", StoryTest.Controller("Narration NPC Player"));
			}
			ImageChoiceDialog images = this.AddDialog<ImageChoiceDialog>("ImageChoiceDialog");
			StoryTest.Set(images, "viewControllers", new ViewController[0]);
			SceneWiring.AddComponent<ImageChoiceButton>(StoryTest.Get<GameObject>(images, "choiceButtonPrefab"));
			SceneWiring.AddComponent<PremiumImageChoiceButton>(StoryTest.Get<GameObject>(images, "premiumChoiceButtonPrefab"));
		}

		/// <summary>
		/// The story view's node views, as the scene sets them: none, so each node is passed at once; a test that
		/// looks at what the player sees adds its own.
		/// </summary>
		protected void SetViewControllers(params ViewController[] controllers)
		{
			StoryTest.Set(this.View, "viewControllers", controllers);
		}

		/// <summary>
		/// The node views of the story view as its scene holds them: a text box (with its control menu's animator) and
		/// the speaker's name for every line, and the choice buttons (plain and premium) for the player's choices.
		/// </summary>
		protected void AddNodeViews(params AbstractStoryNodeView[] views)
		{
			TextView text = this.AddView<TextView>("textBox");
			StoryTest.Set(text, "typeWriter", false);
			SceneWiring.AddComponent<Animator>(StoryTest.Get<ControlMenu>(text, "controlMenu").ControlLayoutGroup.gameObject);
			CharacterNameView name = this.AddView<CharacterNameView>("nameBox");
			ChoiceView choices = this.AddView<ChoiceView>("choices");
			SceneWiring.AddComponent<TextChoiceButton>(StoryTest.Get<GameObject>(choices, "choiceButton"));
			SceneWiring.AddComponent<PremiumTextChoiceButton>(StoryTest.Get<GameObject>(choices, "premiumChoiceButton"));
			this.SetViewControllers(StoryTest.Controller("Narration NPC Player", text, name), StoryTest.Controller("Player", choices), StoryTest.Controller("Narration NPC Player", views));
		}

		/// <summary>Adds a node view of the type to the story view, as its scene holds it.</summary>
		protected T AddView<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(this.View.transform);
			return SceneWiring.AddComponent<T>(go);
		}

		/// <summary>The text the player reads in the text box.</summary>
		protected string ShownText
		{
			get { return this.View.transform.Find("textBox/text").GetComponent<Text>().text; }
		}

		/// <summary>The name of the speaker shown over the text box.</summary>
		protected string ShownName
		{
			get { return this.View.transform.Find("nameBox/text").GetComponent<Text>().text; }
		}

		/// <summary>The texts of the choice buttons on screen.</summary>
		protected string[] ShownChoices
		{
			get
			{
				return this.View.GetComponentsInChildren<TextChoiceButton>().Select(b => StoryTest.Get<Text>(b, "text").text).ToArray();
			}
		}

		/// <summary>Taps the screen, as the player does to go on.</summary>
		protected void Tap()
		{
			ExecuteEvents.Click(StoryTest.Get<GameObject>(this.View, "blocker"));
			Engine.Frame(0.1f);
		}

		/// <summary>Taps the choice button that shows the text.</summary>
		protected void Pick(string text)
		{
			TextChoiceButton button = this.View.GetComponentsInChildren<TextChoiceButton>().Single(b => StoryTest.Get<Text>(b, "text").text == text);
			ExecuteEvents.Click(button.gameObject);
			Engine.Frame(0.1f);
		}

		private static ViewController Controller(string tags, params AbstractStoryNodeView[] views)
		{
			ViewController controller = new ViewController();
			StoryTest.Set(controller, "tags", tags);
			StoryTest.Set(controller, "views", views.ToList());
			return controller;
		}

		private static FieldInfo Field(Type type, string name)
		{
			for (; type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
				{
					return field;
				}
			}

			throw new MissingFieldException(name);
		}

		protected static void Set(object target, string name, object value)
		{
			StoryTest.Field(target.GetType(), name).SetValue(target, value);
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
		/// <summary>Runs frames of a tenth of a second until the condition holds.</summary>
		protected void RunUntil(Func<bool> condition, float seconds)
		{
			for (float t = 0f; !condition(); t += 0.1f)
			{
				if (t > seconds)
				{
					throw new TimeoutException();
				}
				Engine.Frame(0.1f);
			}
		}
	}
}
