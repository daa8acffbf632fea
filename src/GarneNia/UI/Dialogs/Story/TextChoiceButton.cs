/*
 * Fills the label with the localized text of its choice when that choice is a TextChoice. Any
 * other choice, or a missing one, leaves the label unchanged.
 */
using elbeRo.AssetVerifier.Attributes;
using GarneNia.Extensions;
using GarneNia.Player;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Larkspur/UI/Dialogs/UI: Text Choice Button")]
	public class TextChoiceButton : AbstractChoiceButton
	{
		[SerializeField]
		private Text text;

		protected override void UpdateDataInternal()
		{
			TextChoice choice = Choice as TextChoice;
			if (choice)
			{
				text.text = choice.GetLocalizedText();
			}
		}
	}
}
