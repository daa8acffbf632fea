/*
 * Plays a particle burst when a story node that changes affinity is entered. The node's
 * SetAffinity action supplies the before and after values. A rise emits from the positive system
 * and a fall emits from the negative one.
 */
using System;
using UnityEngine;
using elbeRo.StateMachine;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.View;
using StoryTime.StoryStateMachine.Nodes;
using GarneNia.Character;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Nodes;
using GarneNia.StorySystem.Actions.Player;

public class AffinityView : AbstractStoryNodeView
{
	public ParticleSystem PositiveAffinityPS;
	public ParticleSystem NegativeAffinityPS;

	public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
    {
        base.OnStoryNodeEnter(node, lastNode, onCompleted);

		SetAffinity setAffinityAction = node.FindAction<SetAffinity>();
		// Nodes without a SetAffinity action show no effect.
		if(setAffinityAction)
		{
			int oldAffinity = (int)setAffinityAction.AffinityParameterBefore;
			int newAffinity = (int)setAffinityAction.AffinityParameter;
			// Values that are equal after the int cast emit nothing.
			if(oldAffinity != newAffinity)
			{
				ParticleSystem particleSystem = oldAffinity < newAffinity ? PositiveAffinityPS : NegativeAffinityPS;
				particleSystem.Emit(12);
			}
		}
    }
}
