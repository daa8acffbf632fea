namespace Tests.UI
{
	using elbeRo.EventSystems;
	using elbeRo.EventSystems.Events;
	using elbeRo.UI.Window;
	using UnityEngine;
	using Xunit;

	public sealed class MenuManagerTests : GameTest
	{
		[Fact]
		public void ActivateMenuSwitchesMenusAndTheBackKeyReturnsThroughTheHistory()
		{
			GameObject root = new GameObject("MenuManager");
			MenuManager manager = SceneWiring.AddComponent<MenuManager>(root);
			Menu splash = this.AddMenu(root, "Splash", true);
			Menu hub = this.AddMenu(root, "StoryHub", false);
			Menu shop = this.AddMenu(root, "Shop", false);
			string switched = null;
			System.Action<MenuSwitchEvent> listener = e => switched = e.Menu.name;
			EventSystem.Instance.AddListener(listener);

			manager.ActivateMenu("StoryHub", null, MenuDeactivationType.Deactivate);
			Assert.Equal("StoryHub", switched);
			manager.ActivateMenu("Shop", null, MenuDeactivationType.Hide);
			Assert.True(shop.gameObject.activeSelf);
			Assert.False(hub.gameObject.activeSelf);
			Assert.False(splash.gameObject.activeSelf);

			Input.ReleaseKey(KeyCode.Escape);
			Engine.Frame(0.1f);
			Assert.True(hub.gameObject.activeSelf);
			Assert.False(shop.gameObject.activeSelf);

			manager.ClearNavigationHistory();
			Input.ReleaseKey(KeyCode.Escape);
			Engine.Frame(0.1f);
			Assert.True(hub.gameObject.activeSelf);
			Assert.False(splash.gameObject.activeSelf);
			EventSystem.Instance.RemoveListener(listener);
		}

		[Fact]
		public void UnknownNamesFindNothing()
		{
			MenuManager manager = SceneWiring.AddComponent<MenuManager>(new GameObject("MenuManager"));

			Assert.Null(manager.GetMenu("Nowhere"));
			Assert.Null(manager.GetModalDialog("Nowhere"));
		}

		private Menu AddMenu(GameObject root, string name, bool active)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(root.transform);
			go.SetActive(active);
			return SceneWiring.AddComponent<Menu>(go);
		}
	}
}
