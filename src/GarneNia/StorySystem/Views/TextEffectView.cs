/*
 * A text view that turns a vertex bend effect on for character nodes flagged BouncyEffect, and off
 * again on exit.
 */
using GarneNia.StorySystem.Nodes;

using elbeRo;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.UI.UGUI.Effects;

using StoryTime.StoryStateMachine.Nodes;
using ICharacterNode = GarneNia.StorySystem.Nodes.ICharacterNode;
using StoryTime.StoryStateMachine.View;

using System;

using UnityEngine;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/Raltarix: Text Effect View" )]
	public class TextEffectView : TextView
	{
		//---------------------------------------------------------------------
		// Editor Serialized Variables
		//---------------------------------------------------------------------

		[SerializeField]
		[VerifyNotNull]
		private VertexBendEffect bendEffect = null;

		//---------------------------------------------------------------------
		// IStoryNodeView
		//---------------------------------------------------------------------

		public override void OnStoryNodeEnter( IStoryNode node, IStoryNode lastNode, Action onCompleted = null )
		{
			// The base text view handles the node before the bend setting is applied.
			base.OnStoryNodeEnter( node, lastNode, onCompleted );

			ICharacterNode characterNode = node as ICharacterNode;
			// The cast is not null-checked, so the node must be an ICharacterNode, the type
			// IsValidForNode requires.
			bendEffect.enabled = characterNode.BouncyEffect;
		}

		public override void OnStoryNodeExit( IStoryNode node, IStoryNode nextNode, Action onCompleted = null )
		{
			//No need to disable it here, but it does keep the inspector tidier

			bendEffect.enabled = false;

			base.OnStoryNodeExit( node, nextNode, onCompleted );
		}

		public override bool IsValidForNode( IStoryNode node )
		{
			ICharacterNode characterNode = node as ICharacterNode;
			// Character nodes whose localized text is null or empty are rejected, so this view is
			// not used for them.
			return characterNode != null && !string.IsNullOrEmpty( characterNode.GetLocalizedText() );
		}
	}
}
