/*
 * Shows the host's modal dialogs and logs their window events and callbacks into one list, so each
 * test can check which callbacks ran and in what order after a click or a Hide call.
 */
namespace Tests.UI
{
	using System.Collections.Generic;
	using elbeRo.UI.Window;
	using GarneNia.UI.Dialogs;
	using Tests.Start;
	using UnityEngine;
	using Xunit;

	public sealed class DialogTests : HostTest
	{
		[Fact]
		public void MessageBoxShownByNameHidesThenCallsTheClickedButtonsCallback()
		{
			MessageBoxDialog dialog = (MessageBoxDialog)MenuManager.Instance.GetModalDialog("MessageBoxDialog");
			List<string> calls = new List<string>();
			dialog.OnDeactivationCompleted += window => calls.Add("hidden");
			Assert.False(MenuManager.Instance.IsAnyDialogActive);

			dialog.Show("Sorry", "No connection", new MessageBoxDialog.ButtonCallback("OK", () => calls.Add("ok")), new MessageBoxDialog.ButtonCallback("Cancel"));
			Engine.Frame(0.1f);
			Assert.True(MenuManager.Instance.IsAnyDialogActive);
			Assert.Contains("text messageText: No connection", this.Look());
			// Only the OK button's callback adds "ok", which the check below expects, so this
			// click lands on OK.
			this.Click("buttonPrefab(Clone)#1");

			// The window's hidden event comes before the button's callback.
			Assert.Equal(new[] { "hidden", "ok" }, calls);
			Assert.False(dialog.gameObject.activeSelf);
		}

		[Fact]
		public void ProgressDialogIgnoresItsBlockerAndCallsBackWhenHidden()
		{
			ProgressDialog dialog = ProgressDialog.Instance;
			List<string> calls = new List<string>();
			dialog.OnActivationCompleted += window => calls.Add("shown");
			dialog.OnDeactivationCompleted += window => calls.Add("hidden");

			dialog.Show();
			// A tap on the blocker leaves the progress dialog up.
			this.Click("blocker");
			Assert.True(dialog.IsActive);

			dialog.Hide(() => calls.Add("hide callback"));
			Assert.Equal(new[] { "shown", "hidden", "hide callback" }, calls);
			Assert.False(dialog.IsActive);
		}
	}
}
