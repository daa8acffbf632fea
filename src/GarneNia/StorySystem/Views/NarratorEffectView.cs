/*
 * Restyles a shared dialog for narrator nodes, switching between a text message look and a
 * description look. On entering a NarratorNode it sets the background and foreground sprites, the
 * background colour and the text colour from the matching serialized set. It also toggles the
 * optional narrator icon, then hands the node to the base view. Other nodes pass straight to the
 * base view, and the dialog keeps its last style.
 */
using System;
using GarneNia.StorySystem.Nodes;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Nodes;
using NarratorNode = GarneNia.StorySystem.Nodes.NarratorNode;
using StoryTime.StoryStateMachine.View;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Narrator Effect View" )]
	[ExecuteInEditMode]
	public class NarratorEffectView : AbstractStoryNodeView
	{
	    //---------------------------------------------------------------------
		// Variables
		//---------------------------------------------------------------------

		[SerializeField]
		private Sprite descriptionDialogBackground = null;

		[SerializeField]
		private Sprite descriptionDialogForeground = null;

		[SerializeField]
		private Sprite textMessageDialogBackground = null;

		[SerializeField]
		private Sprite textMessageDialogForeground = null;

		[SerializeField]
		[VerifyNotNull]
		private Image dialogBackground = null;

		[SerializeField]
		[VerifyNotNull]
		private Image dialogForeground = null;

		[SerializeField]
		[VerifyNotNull]
		private Text dialogText = null;
		
		[SerializeField]
		private GameObject narratorIcon = null;
		
		[SerializeField]
		private Color descriptionBackgroundColour = Color.white;

		[SerializeField]
		private Color descriptionTextColour = Color.white;

		[SerializeField]
		private Color textMessageBackgroundColour = Color.white;

		[SerializeField]
		private Color textMessageTextColour = Color.white;
	    
	    //---------------------------------------------------------------------
		// IStoryNodeView
		//---------------------------------------------------------------------

		public override void OnStoryNodeEnter( IStoryNode node, IStoryNode lastNode, Action onCompleted = null )
		{
			if( node is NarratorNode )
			{
				NarratorNode narratorNode = node as NarratorNode;

				// IsTextMessage picks every value: true uses the text message sprites and colours,
				// false the description ones. The foreground image keeps its own colour.
				dialogBackground.sprite = narratorNode.IsTextMessage ? textMessageDialogBackground : descriptionDialogBackground;
				dialogBackground.color = narratorNode.IsTextMessage ? textMessageBackgroundColour : descriptionBackgroundColour;

				dialogForeground.sprite = narratorNode.IsTextMessage ? textMessageDialogForeground : descriptionDialogForeground;
				dialogText.color = narratorNode.IsTextMessage ? textMessageTextColour : descriptionTextColour;
				
				// The icon is optional, so a view without one still styles the dialog.
				if (narratorIcon != null)
				{
					narratorIcon.SetActive(narratorNode.ShowNarratorIcon);
				}
			}
			
			base.OnStoryNodeEnter( node, lastNode, onCompleted );
		}
		
		public override void OnStoryNodeExit( IStoryNode node, IStoryNode nextNode, Action onCompleted = null )
		{
			// The icon is hidden only when narration gives way to a non-narrator node. Between
			// narrator nodes, the next enter sets it from ShowNarratorIcon.
			if( node is NarratorNode && !( nextNode is NarratorNode ) && narratorIcon != null )
			{
				narratorIcon.SetActive( false );
			}
			
			base.OnStoryNodeExit( node, nextNode, onCompleted );
		}
	}
}
