namespace Tests.Story
{
	using System;
	using System.IO;
	using System.Reflection;
	using elbeRo.UI.Window;
	using GarneNia.Platform.ChilliConnect;
	using GarneNia.Platform.Notifications;
	using GarneNia.Player;
	using GarneNia.Rendering;
	using GarneNia.UI.Dialogs;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.StoryStateMachine.View;
	using UnityEngine;

	/// <summary>
	/// The first scene as far as stories need it (the menu manager with the story view and the dialogs, the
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
			ChilliConnect.ChilliConnectServer.Reset();
			this.Manager = new GameObject("MenuManager");
			SceneWiring.AddComponent<MenuManager>(this.Manager);
			this.View = this.AddDialog<DialogBoxSingle>("DialogBoxSingle");
			this.SetViewControllers();
			this.AddDialog<ShutterMask>("ShutterMask");
			this.AddDialog<ProgressDialog>("ProgressDialog");
			this.AddDialog<MessageBoxDialog>("MessageBoxDialog");
			this.AddDialog<InputMessageBox>("InputMessageBox");
			this.AddDialog<CharacterIntroductionDialog>("CharacterIntroductionDialog");
			this.AddDialog<StoryFinishDialog>("StoryFinishDialog");
			this.AddDialog<SyncCloudDialog>("SyncCloudDialog");
			SceneWiring.AddComponent<NotificationsManager>(new GameObject("NotificationsManager"));
			SceneWiring.AddComponent<BackgroundManager>(new GameObject("BackgroundManager"));

			// The BaaS credentials of an earlier test's player are kept in statics.
			foreach (string field in new[] { "chilliConnectId", "chilliConnectSecret" })
			{
				typeof(ChilliConnectManager).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			}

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
		/// The story view's node views, as the scene sets them: none, so each node is passed at once; a test that
		/// looks at what the player sees adds its own.
		/// </summary>
		protected void SetViewControllers(params ViewController[] controllers)
		{
			typeof(AbstractStoryView<DialogBoxSingle>).GetField("viewControllers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.View, controllers);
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
