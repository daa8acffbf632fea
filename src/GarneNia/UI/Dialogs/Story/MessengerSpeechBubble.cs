/*
 * Speech bubble that forwards story node enter, exit and choice events to its ViewController after
 * letting the base view handle them. The enter and exit completion callbacks go only to the
 * controller.
 */
using System;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	public class MessengerSpeechBubble : AbstractStoryNodeView
	{
		[SerializeField]
		private ViewController viewController;

		public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted)
		{
			// The base view receives null, so onCompleted is invoked only through viewController.
			base.OnStoryNodeEnter(node, lastNode, null);

			viewController.OnStoryNodeEnter(node, lastNode, onCompleted);
		}

		public override void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, Action onCompleted = null)
		{
			base.OnStoryNodeExit(node, nextNode, null);

			viewController.OnStoryNodeExit(node, nextNode, onCompleted);
		}

		public override void OnStoryChoiceSelected(IChoice choice)
		{
			base.OnStoryChoiceSelected(choice);

			viewController.OnStoryChoiceSelected(choice);
		}
	}
}
