/*
 * Routes a character node to one of two text bubbles and name views: thinking nodes use the
 * thinking pair, all others the speech pair. This view's own base enter runs with no callback, and
 * the chosen text view receives onCompleted, so that bubble decides when entry is done. On exit,
 * the base exit waits for the chosen text view to finish, while the name view is exited at once.
 */
using System;

using GarneNia.StorySystem.Nodes;

using elbeRo.AssetVerifier.Attributes;

using StoryTime.StoryStateMachine.Nodes;
using ICharacterNode = GarneNia.StorySystem.Nodes.ICharacterNode;
using StoryTime.StoryStateMachine.View;

using UnityEngine;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Thinking Text View" )]
	public class ThinkingTextView : AbstractStoryNodeView
	{
		//---------------------------------------------------------------------
		// Editor Serialized Variables
		//---------------------------------------------------------------------

		[SerializeField]
		[VerifyNotNull]
		private TextView speechBubble = null;

		[SerializeField]
		[VerifyNotNull]
		private TextView thinkingBubble = null;
		
		[SerializeField]
		[VerifyNotNull]
		private CharacterNameView speechName = null;
		
		[SerializeField]
		[VerifyNotNull]
		private CharacterNameView thinkingName = null;

		//---------------------------------------------------------------------
		// IStoryNodeView
		//---------------------------------------------------------------------

		public override void OnStoryNodeEnter( IStoryNode node, IStoryNode lastNode, Action onCompleted = null )
		{
			base.OnStoryNodeEnter( node, lastNode, null );
			
			// Ensures navigation hints are properly toggled on new story nodes
			// Can not use the "onCompleted" parameter as it would break normal story navigation flow
			thinkingBubble.gameObject.SetActive( false );
			// Both bubbles are deactivated before the chosen text view is entered, so a bubble of
			// the other kind from the previous node is off.
			speechBubble.gameObject.SetActive( false );
			
			ICharacterNode characterNode = node as ICharacterNode;
			
			// characterNode is not null-checked; IsValidForNode admits only character nodes that
			// have localized text.
			var textView = GetViewForNode( characterNode );
			textView.OnStoryNodeEnter( node, lastNode, onCompleted );

			var nameView = GetNameViewForNode( characterNode );
			nameView.OnStoryNodeEnter( node, lastNode );
		}

		public override void OnStoryNodeExit( IStoryNode node, IStoryNode nextNode, Action onCompleted = null )
		{
			ICharacterNode characterNode = node as ICharacterNode;

			var textView = GetViewForNode( characterNode );
			textView.OnStoryNodeExit( node, nextNode,
				()=>
				{
					// The base exit, and with it the caller's onCompleted, run only after the
					// chosen bubble has finished its own exit.
					base.OnStoryNodeExit( node, nextNode, onCompleted );
				});

			var nameView = GetNameViewForNode( characterNode );
			// The name view is given an exit call here with the next node.
			nameView.OnStoryNodeExit( node, nextNode, null );
		}
		
		//---------------------------------------------------------------------
		// Helper Methods
		//---------------------------------------------------------------------

		private TextView GetViewForNode( ICharacterNode characterNode )
		{
			// The choice is made again from the node on exit, so the bubble that handled the enter
			// is the one that is exited.
			if( characterNode.IsThinking )
			{
				return thinkingBubble;
			}

			return speechBubble;
		}
		
		private CharacterNameView GetNameViewForNode( ICharacterNode characterNode )
		{
			if( characterNode.IsThinking )
			{
				return thinkingName;
			}

			return speechName;
		}

		public override bool IsValidForNode( IStoryNode node )
		{
			ICharacterNode characterNode = node as ICharacterNode;
			return characterNode != null && !string.IsNullOrEmpty( characterNode.GetLocalizedText() );
		}
	}
}
