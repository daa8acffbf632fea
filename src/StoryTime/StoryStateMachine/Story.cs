using elbeRo.StateMachine;
using elbeRo.StateMachine.Transitions;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.AssetVerifier.Diagnostics;

namespace StoryTime.StoryStateMachine {
	/// <summary>
	/// Root graph type of a story; all behaviour comes from the base state machine.
	/// </summary>
	public class Story : SerializedStateMachine, IStory
	{
		
	}
}
