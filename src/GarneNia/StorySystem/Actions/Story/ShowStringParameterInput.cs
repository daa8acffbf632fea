/*
 * Pauses the story, asks the player for text in an input box, and resumes once the entry has been
 * handled. Blank, whitespace-only or profane input shows a rejection message and sets the bool
 * flag to false without touching the text parameter. Accepted input is stored and the flag is set
 * to true.
 */
using System.ComponentModel;
using GarneNia.UI.Dialogs;
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.ProfanityFilter;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Story
{
    /// <summary>
    /// Show an input message box to allow the player to enter text and then store the result in a string parameter.
    /// </summary>
    [AddComponentMenu("Raltarix/Story/Story Parameters: Show String Parameter Input")]
    [Description("Show an input message box to allow the player to enter text and then store " +
                 "the result in a string parameter.")]
    public class ShowStringParameterInput :
        AbstractAction
    {
        [SerializeField]
        [Tooltip("The text that will appear as the title of the input message box.")]
        private string messageBoxTitle;

        [SerializeField]
        [Tooltip("A default value for the text that will appear in the input message box to begin with.")]
        private string defaultValue;

        [SerializeField]
        [Parameter(
            AllowedType = ParameterAttribute.Type.ParameterReference
        )]
        [Tooltip("The parameter that the player's inputted text will be stored in.")]
        private StringParameter outputText;

        /// <summary>
        /// Written on every completed input: false after a rejection and true after acceptance.
        /// </summary>
        [SerializeField]
        [Parameter(
            AllowedType = ParameterAttribute.Type.ParameterReference
        )]
        [Tooltip("Indicates whether this name has been prohibited by a profanity filter.")]
        private BoolParameter nameIsAllowed;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The story is paused before the box opens so it waits for the player. Every path in
            // the callback ends in Runtime.Continue, though the rejection path reaches it only
            // after the player presses OK.
            Runtime.Pause();
            ShowTextInputBox();
        }

        private void ShowTextInputBox()
        {
            InputMessageBox.Instance.Show(messageBoxTitle.GetLocalized(), defaultValue.GetLocalized(), (inputtedText) =>
            {
                    // The trimmed check catches input such as three spaces, which passes
                    // IsNullOrEmpty but trims to an empty string.
                    if(string.IsNullOrEmpty(inputtedText) ||
                   string.IsNullOrEmpty(inputtedText.Trim()) ||
                   ProfanityFilter.ContainsProfanity(inputtedText))
                {
                    MessageBoxDialog.Instance.Show(Localizer.Get("InvalidName.Headline"),
                        Localizer.Get("The inputted text was not allowed."),
                        new MessageBoxDialog.ButtonCallback("OK", () =>
                        {
                            // Only the flag changes on rejection, so outputText keeps whatever
                            // value it had before.
                            nameIsAllowed.Value = false;
                            Runtime.Continue();
                        })
                    );
                    return;
                }

                outputText.Value = inputtedText;
                nameIsAllowed.Value = true;
                Runtime.Continue();
            });
        }
    }
}
