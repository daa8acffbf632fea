/*
 * Shows a story as a chat log of pooled speech bubbles in a scrollable layout group. Non-player
 * text nodes add a bubble on enter, and that bubble receives the node's completion callback.
 * Player text nodes that are not choice nodes add a bubble on exit. A selected choice adds a
 * bubble for its parent node. The prefab is chosen by the node's NPC, Player or Narration tag,
 * every new bubble tweens the scroll view, and Show removes the bubbles of an earlier run.
 */
using elbeRo.Extensions;
using elbeRo.Pooling;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Messenger Story View")]
	public class MessengerStoryView : AbstractStoryView<MessengerStoryView>
	{
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject speechBubblePrefab;
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject speechBubblePlayerPrefab;
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject speechBubbleNarratorPrefab;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private LayoutGroup speechBubbleLayoutGroup;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private ScrollRect scrollRect;

		/// <summary>
		/// Bubbles created for the current story, in order of creation. FindSpeechBubbleByNode
		/// searches them on node exit.
		/// </summary>
		private List<MessengerSpeechBubble> speechBubbles = new List<MessengerSpeechBubble>();

		protected override void OnAwake()
		{
			base.OnAwake();

			speechBubblePrefab.SetActive(false);
			speechBubbleNarratorPrefab.SetActive(false);
			speechBubblePlayerPrefab.SetActive(false);
		}

		public override void Show(IStoryRuntime storyRuntime, Action onOpened = null)
		{
			// Clearing happens before the base Show, so a reopened view starts empty.
			ClearSpeechBubbles();
			base.Show(storyRuntime, onOpened);
		}

		protected override void UpdateDataInternal()
		{
		}

		protected override void OnStoryNodeEnter(IStoryNode storyNode, IStoryNode lastNode, Action onCompleted)
		{
			// Nodes that do not get a bubble on enter are left to the base view, which then
			// handles onCompleted.
			if (ShouldAddEnterSpeechBubble(storyNode))
			{
				AddSpeechBubble(storyNode as ITextNode, onCompleted);
			}
			else
			{
				base.OnStoryNodeEnter(storyNode, lastNode, onCompleted);
			}
		}

		protected override void OnStoryNodeExit(IStoryNode storyNode, IStoryNode nextNode, Action onCompleted)
		{
			if (ShouldAddExitSpeechBubble(storyNode))
			{
				// Player lines get their bubble at exit with no callback, because completion runs
				// through the base exit below.
				AddSpeechBubble(storyNode as ITextNode, null);
			}

			// Forwards the exit to the first bubble in creation order whose Node is this node, if
			// one exists.
			MessengerSpeechBubble speechBubble = FindSpeechBubbleByNode(storyNode);
			if (speechBubble)
			{
				speechBubble.OnStoryNodeExit(storyNode, nextNode);
			}

			base.OnStoryNodeExit(storyNode, nextNode, onCompleted);
		}

		protected override void OnStoryChoiceSelected(IChoice choice)
		{
			base.OnStoryChoiceSelected(choice);

			// The choice bubble is added after the base has handled the selection, and it gets no
			// completion callback.
			AddChoiceBubble(choice, null);
		}

		private bool ShouldAddEnterSpeechBubble(IStoryNode node)
		{
			return ((node is ITextNode) && (!node.CompareTag(StoryTags.Player)));
		}

		private bool ShouldAddExitSpeechBubble(IStoryNode node)
		{
			// Choice nodes are excluded here because their bubble comes from OnStoryChoiceSelected
			// instead.
			return ((node is ITextNode) && (node.CompareTag(StoryTags.Player)) && (!(node is IChoiceNode)));
		}

		private void AddSpeechBubble(ITextNode textNode, Action onCompleted)
		{
			// Empty text adds no bubble, and onCompleted is called right away in that case.
			if (!string.IsNullOrEmpty(textNode.GetLocalizedText()))
			{
				GameObject speechBubblePrefab = GetSpeechBubblePrefabFromStoryNode(textNode);
				GameObject speechBubbleGameObject = GameObjectPool.Instantiate(speechBubblePrefab, speechBubbleLayoutGroup.transform);
				MessengerSpeechBubble speechBubble = speechBubbleGameObject.GetComponent<MessengerSpeechBubble>();
				speechBubble.gameObject.SetActive(true);
				InitializeViews();
				speechBubble.OnStoryNodeEnter(textNode, null, onCompleted);
				speechBubbles.Add(speechBubble);

				// 0 is the bottom of the ScrollRect's vertical normalized range.
				ScrollToPosition(0f);
			}
			else if (onCompleted != null)
			{
				onCompleted();
			}
		}

		private void AddChoiceBubble(IChoice choice, Action onCompleted)
		{
			// The bubble style follows the tag of the choice's parent node.
			GameObject speechBubblePrefab = GetSpeechBubblePrefabFromStoryNode(choice.Parent);
			GameObject speechBubbleGameObject = GameObjectPool.Instantiate(speechBubblePrefab, speechBubbleLayoutGroup.transform);
			MessengerSpeechBubble speechBubble = speechBubbleGameObject.GetComponent<MessengerSpeechBubble>();
			speechBubble.gameObject.SetActive(true);
			InitializeViews();
			speechBubble.OnStoryNodeEnter(choice.Parent, null, onCompleted);
			// The bubble first enters the parent node and only then receives the selected choice,
			// in that order.
			speechBubble.OnStoryChoiceSelected(choice);
			speechBubbles.Add(speechBubble);

			ScrollToPosition(0f);
		}

		private GameObject GetSpeechBubblePrefabFromStoryNode(ITextNode node)
		{
			// Tags are tested in order and the first match wins, so a node tagged both NPC and
			// Player gets the NPC prefab. A node with none of the three tags also falls back to
			// the NPC prefab.
			if (node.CompareTag(StoryTags.NPC))
			{
				return speechBubblePrefab;
			}
			else if (node.CompareTag(StoryTags.Player))
			{
				return speechBubblePlayerPrefab;
			}
			else if (node.CompareTag(StoryTags.Narration))
			{
				return speechBubbleNarratorPrefab;
			}
			else
			{
				return speechBubblePrefab;
			}
		}

		private void ScrollToPosition(float position)
		{
			// Earlier scroll tweens are killed first, so when bubbles arrive quickly only the
			// latest 0.25-second tween drives the ScrollRect.
			Go.killAllTweensWithTarget(scrollRect);
			Go.to(scrollRect, 0.25f, new GoTweenConfig().floatProp("verticalNormalizedPosition", position));
		}

		private void ClearSpeechBubbles()
		{
			// Clears both the tracking list and the bubble items under the layout group.
			speechBubbles.Clear();
			speechBubbleLayoutGroup.ClearItems<MessengerSpeechBubble>();
		}

		private MessengerSpeechBubble FindSpeechBubbleByNode(IStoryNode storyNode)
		{
			for (int i = 0; i < speechBubbles.Count; i++)
			{
				if (speechBubbles[i].Node == storyNode)
				{
					return speechBubbles[i];
				}
			}
			return null;
		}
	}
}
