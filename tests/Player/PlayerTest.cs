namespace Tests.Player
{
	using System;
	using System.IO;
	using System.Reflection;
	using elbeRo.UI.Window;
	using GarneNia.Platform.Notifications;
	using GarneNia.Player;
	using GarneNia.Rendering;
	using GarneNia.UI.Dialogs;
	using GarneNia.UI.Dialogs.Story;
	using StoryTime.StoryStateMachine.View;
	using Tests.Platform;
	using UnityEngine;

	/// <summary>
	/// The platform test with the game's databases and the scene objects the local player uses: the hub menu, the
	/// story view (with no node views, so each node passes at once), the dialogs, the background and notification
	/// managers.
	/// </summary>
	public abstract class PlayerTest : PlatformTest
	{
		protected PlayerTest()
		{
			DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
			while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
				dir = dir.Parent;
			File.Copy(Path.Combine(dir.FullName, "src", "Resources", "RuntimeDatabaseManager.json"), Path.Combine(Resources.Root, "RuntimeDatabaseManager.json"), true);

			Transform menus = GameObject.Find("MenuManager").transform;
			this.Add<Menu>(menus, "StoryHub").SetActive(false);
			DialogBoxSingle view = this.Add<DialogBoxSingle>(menus, "DialogBoxSingle").GetComponent<DialogBoxSingle>();
			typeof(AbstractStoryView<DialogBoxSingle>).GetField("viewControllers", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(view, new ViewController[0]);
			this.Add<ShutterMask>(menus, "ShutterMask");
			this.Add<MessageBoxDialog>(menus, "MessageBoxDialog");
			this.Add<StoryFinishDialog>(menus, "StoryFinishDialog");
			this.Add<SyncCloudDialog>(menus, "SyncCloudDialog");
			this.Add<NotificationsManager>(null, "NotificationsManager");
			this.Add<BackgroundManager>(null, "BackgroundManager");
		}

		/// <summary>A first start: loads the local player and runs frames until it is initialized.</summary>
		protected void Load()
		{
			LocalPlayer.Instance.Load();
			this.RunUntil(() => LocalPlayer.Instance.IsInitialized);
		}

		private GameObject Add<T>(Transform parent, string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			SceneWiring.AddComponent<T>(go);
			return go;
		}
	}
}
