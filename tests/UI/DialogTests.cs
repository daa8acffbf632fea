namespace Tests.UI
{
	using System.Collections.Generic;
	using elbeRo.UI.Transition;
	using elbeRo.UI.Window;
	using GarneNia.UI.Dialogs;
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;
	using Xunit;

	public sealed class DialogTests : GameTest
	{
		private readonly GameObject manager;

		public DialogTests()
		{
			this.manager = new GameObject("MenuManager");
			SceneWiring.AddComponent<MenuManager>(this.manager);
		}

		[Fact]
		public void MessageBoxShownByNameHidesThenCallsTheClickedButtonsCallback()
		{
			MessageBoxDialog dialog = this.AddDialog<MessageBoxDialog>("MessageBoxDialog");
			List<string> calls = new List<string>();
			dialog.OnDeactivationCompleted += window => calls.Add("hidden");

			Assert.Same(dialog, MenuManager.Instance.GetModalDialog("MessageBoxDialog"));
			Assert.False(MenuManager.Instance.IsAnyDialogActive);

			dialog.Show("Sorry", "No connection", new MessageBoxDialog.ButtonCallback("OK", () => calls.Add("ok")), new MessageBoxDialog.ButtonCallback("Cancel"));
			Engine.Frame(0.1f);

			Assert.True(MenuManager.Instance.IsAnyDialogActive);
			Assert.Equal("No connection", dialog.transform.Find("messageText").GetComponent<Text>().text);
			Transform buttons = dialog.transform.Find("buttonLayoutGroup");
			Assert.Equal(2, buttons.childCount);

			Assert.True(ExecuteEvents.Click(buttons.GetChild(0).gameObject));

			Assert.Equal(new[] { "hidden", "ok" }, calls);
			Assert.True(dialog.IsHiding);
			Assert.False(dialog.gameObject.activeSelf);
		}

		[Fact]
		public void InputMessageBoxConfirmHandsTheTypedTextToTheCallback()
		{
			InputMessageBox dialog = this.AddDialog<InputMessageBox>("InputMessageBox");
			string confirmed = null;

			dialog.Show("Enter Password", "", text => confirmed = text);
			Engine.Frame(0.1f);
			dialog.transform.Find("inputField").GetComponent<InputField>().text = "secret";
			ExecuteEvents.Click(dialog.transform.Find("confirmButton").gameObject);

			Assert.Equal("secret", confirmed);
			Assert.True(dialog.IsHiding);
		}

		[Fact]
		public void ProgressDialogIgnoresItsBlockerAndHidesAfterItsTransition()
		{
			ProgressDialog dialog = this.AddDialog<ProgressDialog>("ProgressDialog");
			GameObject faded = new GameObject("fade");
			faded.transform.SetParent(dialog.transform);
			faded.AddComponent<Fade>();
			List<string> calls = new List<string>();
			dialog.OnActivationCompleted += window => calls.Add("shown");
			dialog.OnDeactivationCompleted += window => calls.Add("hidden");

			dialog.Show();
			Assert.True(dialog.IsPending);
			Engine.Run(0.5f);
			Assert.Equal(new[] { "shown" }, calls);

			ExecuteEvents.Click(dialog.transform.Find("blocker").gameObject);
			Assert.False(dialog.IsHiding);

			dialog.Hide(() => calls.Add("hide callback"));
			Assert.True(dialog.IsHiding);
			Assert.True(dialog.IsActive);
			Engine.Run(0.5f);

			Assert.Equal(new[] { "shown", "hidden", "hide callback" }, calls);
			Assert.False(dialog.IsActive);
		}

		private T AddDialog<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(this.manager.transform);
			return SceneWiring.AddComponent<T>(go);
		}

		private sealed class Fade : AbstractTransition
		{
			protected override void Apply(float progress)
			{
			}
		}
	}
}
