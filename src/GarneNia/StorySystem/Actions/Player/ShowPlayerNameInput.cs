/*
 * Pauses the story, asks the player for a name in an input dialog prefilled with the current one,
 * and resumes only after the answer is handled. A usable name is saved on the local player and
 * sets the referenced bool parameter to true. An empty, whitespace-only or profane name instead
 * shows a localized error box and, once OK is pressed, sets it to false without saving.
 */
using elbeRo;
using elbeRo.Singleton;
using elbeRo.Localization;
using elbeRo.ProfanityFilter;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;
using GarneNia.UI.Dialogs;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Player: Show Name Input")]
	public sealed class ShowPlayerNameInput : AbstractAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
		private BoolParameter nameIsAllowed = null;

		#region AbstractAction Interface Implementations

		/// <inheritdoc />
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// Pausing first keeps the story from moving on until one of the dialog callbacks calls
			// Continue.
			Runtime.Pause();
			ShowNameInputBox();
		}

		#endregion

		#region Name Input Dialog Helpers

		/// <summary>
		/// Presents a player with an input message box dialog.
		/// </summary>
		private void ShowNameInputBox()
		{
			MonoBehaviourSingleton<InputMessageBox>.Instance.Show("Please Enter your Name:", LocalPlayer.Instance.Name,
				(string playerName) =>
				{
					// IsNullOrEmpty runs before Trim so a null name never reaches Trim; a name of
					// only spaces trims to an empty string and is rejected.
					if (string.IsNullOrEmpty(playerName) || string.IsNullOrEmpty(playerName.Trim()) || playerName.ContainsProfanity())
					{
						MonoBehaviourSingleton<MessageBoxDialog>.Instance.Show(Localizer.Get("InvalidName.Headline"), Localizer.Get("InvalidName.Body"), 
							new MessageBoxDialog.ButtonCallback("OK", () => 
							{
								// The flag is set before Continue so the resumed story sees the
								// result.
								nameIsAllowed.Value = false;
								Runtime.Continue(); 
							}));
					}
					else
					{
						LocalPlayer.Instance.SetName(playerName);
						// Set before Continue so the story reads true as soon as it resumes.
						nameIsAllowed.Value = true;
						Runtime.Continue();
					}
				});
		}

		#endregion
	}
}
