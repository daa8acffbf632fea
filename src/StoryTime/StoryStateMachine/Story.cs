/*
 * The state machine graph type for stories, which adds the story interface to the serialized state
 * machine.
 */
using elbeRo.StateMachine;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;

namespace StoryTime.StoryStateMachine {
	public class Story : SerializedStateMachine, IStory
	{
		
	}
}
