/*
 * A blur effect view used only for character nodes, which stays on screen across consecutive
 * character nodes.
 */
using System;
using GarneNia.StorySystem.Nodes;
using StoryTime.StoryStateMachine.Nodes;
using ICharacterNode = GarneNia.StorySystem.Nodes.ICharacterNode;
using StoryTime.StoryStateMachine.View;
using UnityEngine;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Blur Effect View" )]
	public class BlurEffectView : AbstractStoryNodeView
	{
		public override void OnStoryNodeExit( IStoryNode node, IStoryNode nextNode, Action onCompleted )
		{
			// When the next node is also a character node, hideOnExit is cleared and the base exit
			// is skipped, so the view completes at once and the blur stays.
			if( nextNode is ICharacterNode )
			{
				hideOnExit = false;
				onCompleted?.Invoke();
			}
			else
			{
				hideOnExit = true;
				base.OnStoryNodeExit( node, nextNode, onCompleted );
			}
		}

		public override bool IsValidForNode( IStoryNode node )
		{
			return node is ICharacterNode;
		}
	}
}
