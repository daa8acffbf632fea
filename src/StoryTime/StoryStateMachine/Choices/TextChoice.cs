/*
 * A choice that holds a localization id, set to a placeholder when the choice is created, and
 * resolves it through its parent text node's lookup and token substitution.
 */
using StoryTime.StoryStateMachine.Nodes;
using UnityEngine;

namespace StoryTime.StoryStateMachine.Choices
{
	[AddComponentMenu("StoryTime/Text Choice")]
	public class TextChoice : AbstractChoice
	{
		[SerializeField]
		private string text;

		public string Text { get { return text; } }

		public override void OnCreated()
		{
			text = "Text...";
		}

		public string GetLocalizedText()
		{
			AbstractTextNode textNode = Parent as AbstractTextNode;
			return textNode.GetLocalizedText(text);
		}
	}
}
