/*
 * A transition container bound to a choice, with a method to assign the choice and access to its
 * Unity GameObject.
 */
using StoryTime.StoryStateMachine.Choices;
using elbeRo.UI.Transition;
using UnityEngine;

namespace StoryTime.StoryStateMachine.View
{
	public interface IChoiceButton : ITransitionContainer
	{
		IChoice Choice
		{
			get;
		}
		GameObject GameObject
		{
			get;
		}
		void SetChoice(IChoice choice);
	}
}
