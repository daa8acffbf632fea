/*
 * Displays the countdown for a timed choice node with a fill image, a whole-second label and a
 * timer sound. Entering a node activates the view only for an ITimedChoiceNode and starts the
 * sound. Update then polls the runtime every frame while it reports a timed choice. The sound
 * handle is stopped and cleared on exit and on disable.
 */
using GarneNia.StorySystem.Nodes;
using elbeRo;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.View;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.StorySystem.Views
{
    [AddComponentMenu("GarneNia/StorySystem/View/View: Timed Story Choice View")]
	public class TimedChoiceView : AbstractStoryNodeView
	{
		//---------------------------------------------------------------------
		// Editor Serialized Variables
		//---------------------------------------------------------------------
		
		[SerializeField]
		[VerifyNotNull]
		private Image timeProgress = null;
		
		[SerializeField]
		[VerifyNotNull]
		private Text timeText = null;
		
		[SerializeField]
		[VerifyNotNull]
		private AudioObject timerSfx = null;
		
		//---------------------------------------------------------------------
		// Private
		//---------------------------------------------------------------------
		
		private AudioObjectComponent timerSfxInstance;
		
		//---------------------------------------------------------------------
		// Properties
		//---------------------------------------------------------------------
		
		public ITimedChoiceNode TimedChoiceNode
		{
			get
			{
				// Null whenever the current node is not a timed choice.
				return Node as ITimedChoiceNode;
			}
		}

		//---------------------------------------------------------------------
		// Unity Messages
		//---------------------------------------------------------------------
		
		private void OnDisable()
		{
			StopTimerSfx();
		}
		
		private void Update()
		{
			if (Node != null)
			{
				IStoryRuntime runtime = Node.Runtime as IStoryRuntime;
				// The runtime holds the timer, not the node, so the display follows
				// NormalizedChoiceTime and ChoiceTime as they change.
				if (runtime.HasTimedChoice)
				{
					UpdateTimer(runtime.NormalizedChoiceTime);
					UpdateTimerText( runtime.ChoiceTime );
				}
			}
		}
		
		//---------------------------------------------------------------------
		// Timer
		//---------------------------------------------------------------------

		private void UpdateTimer( float normalizedTime )
		{
			// Expects the 0 to 1 range of NormalizedChoiceTime; for example, 0.25 fills a quarter
			// of the image.
			timeProgress.fillAmount = normalizedTime;
		}
		
		private void UpdateTimerText( float time )
		{
			// Mathf.RoundToInt rounds halves to the even number, so 4.6 shows 5 and 4.5 shows 4.
			timeText.text = Mathf.RoundToInt( time ).ToString();
		}
		
		//---------------------------------------------------------------------
		// IStoryNodeView
		//---------------------------------------------------------------------

		public override void OnStoryNodeEnter( IStoryNode node, IStoryNode lastNode, System.Action onCompleted = null )
		{
			base.OnStoryNodeEnter( node, lastNode, onCompleted );

			// Setting the active state through SetActiveAndNotifyChildren leaves the view inactive
			// for nodes that are not timed choices.
			gameObject.SetActiveAndNotifyChildren( TimedChoiceNode != null );
			if( TimedChoiceNode != null )
			{
				timerSfxInstance = AudioManager.Play(timerSfx);
			}
		}
		
		public override void OnStoryNodeExit( IStoryNode node, IStoryNode nextNode, System.Action onCompleted = null )
		{
			base.OnStoryNodeExit( node, nextNode, onCompleted );
			StopTimerSfx();
		}
		
		//---------------------------------------------------------------------
		// Audio
		//---------------------------------------------------------------------
		
		private void StopTimerSfx()
		{
			// Clearing the handle after Stop means a second call, such as exit followed by
			// OnDisable, finds nothing to stop.
			if( timerSfxInstance )
			{
				timerSfxInstance.Stop();
				timerSfxInstance = null;
			}
		}

		public override bool IsValidForNode( IStoryNode node )
		{
			return node is ITimedChoiceNode;
		}
	}
}
