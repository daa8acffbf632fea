using System;
using elbeRo.Animation.Animator.StateMachineBehaviours;
using UnityEngine;
using UnityEngine.Experimental.Director;

namespace GarneNia.Animation.Animator
{
	/// <summary>
	/// Invokes OnIdle when its state is entered, then clears OnIdle on every broadcaster of the
	/// animator, so one assignment fires at most once.
	/// </summary>
	public class AnimationIdleBroadcaster : StateMachineBehaviourWrapper
	{
		public Action OnIdle { get; set; }

		public override void OnStateEnter(
			UnityEngine.Animator animator,
			AnimatorStateInfo stateInfo,
			int layerIndex)
		{
			base.OnStateEnter(animator, stateInfo, layerIndex);
			if (OnIdle != null)
			{
				OnIdle();
				
				AnimationIdleBroadcaster[] behaviors = animator.GetBehaviours<AnimationIdleBroadcaster>();
				if (behaviors != null
					&& behaviors.Length > 0)
				{
				    for (var i = 0; i < behaviors.Length; i++)
				    {
				        behaviors[i].OnIdle = null;
				    }
				}
			}
		}

		/// <summary>
		/// This overload, which also receives the controller playable, repeats the same
		/// fire-then-clear steps.
		/// </summary>
		public override void OnStateEnter(
			UnityEngine.Animator animator, 
			AnimatorStateInfo stateInfo, 
			int layerIndex, 
			AnimatorControllerPlayable controller)
		{
			base.OnStateEnter(animator, stateInfo, layerIndex, controller);
			if (OnIdle != null)
			{
				OnIdle();
				
				AnimationIdleBroadcaster[] behaviors = animator.GetBehaviours<AnimationIdleBroadcaster>();
				if (behaviors != null
					&& behaviors.Length > 0)
				{
				    for (var i = 0; i < behaviors.Length; i++)
				    {
				        behaviors[i].OnIdle = null;
				    }
				}
			}
		}
	}
}
