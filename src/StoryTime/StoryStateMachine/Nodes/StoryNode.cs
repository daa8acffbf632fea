/*
 * Base story state: it reaches its Story through the parent graph and the runtime through the root
 * graph's controller, and accepts both generic state machine actions and story actions.
 */
using elbeRo.StateMachine;
using System;
using UnityEngine;

namespace StoryTime.StoryStateMachine.Nodes
{
	[AddComponentMenu("Create/Script Node")]
	public class StoryNode : SerializedState, IStoryNode
	{
		public Story Story { get { return Parent as Story; } }
		public override Type[] ActionTypes { get { return new Type[] { typeof(IStateMachineAction), typeof(IStoryAction) }; } }

		/// <summary>
		/// Needs the root graph's controller to implement IStoryController.
		/// </summary>
		public IStoryRuntime Runtime { get { return (Story.Root.Controller as IStoryController).Runtime as StoryRuntime; } }
		public virtual bool IsFinished { get { return true; } }
	}
}
