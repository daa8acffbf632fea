/*
 * Static wrappers around MessageBoxDialog for the open-world prompts, with button labels and fixed
 * texts taken from localization keys.
 */
using GarneNia.UI.Dialogs;
using elbeRo.Extensions;
using System;

namespace GarneNia.UI.OpenWorld
{
	public static class OpenWorldMessageUtility
	{
		/// <summary>
		/// The title and message arrive already localized from the caller. Only the button label
		/// is localized here.
		/// </summary>
		public static void ShowFirstTimeVisitingWorldMessageBox(string title, string message)
		{
			MessageBoxDialog.Instance.Show(title, message, new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized()));
		}

		/// <summary>
		/// Uses the same single OK button as the first-visit box, and its title and message also
		/// arrive already localized.
		/// </summary>
		public static void ShowFirstTimeCanExitWorldMessageBox(string title, string message)
		{
			MessageBoxDialog.Instance.Show(title, message, new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized()));
		}

		/// <summary>
		/// Continue runs confirmCallback, while Stay has no callback attached.
		/// </summary>
		public static void ShowConfirmExitWorldMessageBox(Action confirmCallback)
		{
			MessageBoxDialog.Instance.Show(
				"MessageBox.Headline.ConfirmExitVilla".GetLocalized(),
				"MessageBox.Message.ConfirmExitVilla".GetLocalized(),
				new MessageBoxDialog.ButtonCallback("Button.Label.Continue".GetLocalized(), confirmCallback),
				new MessageBoxDialog.ButtonCallback("Button.Label.Stay".GetLocalized(), null));
		}

		/// <summary>
		/// The only button is Continue, which runs okCallback.
		/// </summary>
		public static void ShowAllWorldLocationsVisitedMessageBox(Action okCallback)
		{
			MessageBoxDialog.Instance.Show(
				"MessageBox.Headline.AllVillaLocationsVisited".GetLocalized(),
				"MessageBox.Message.AllVillaLocationsVisited".GetLocalized(),
				new MessageBoxDialog.ButtonCallback("Button.Label.Continue".GetLocalized(), okCallback));
		}
	}
}
