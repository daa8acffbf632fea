/*
 * A character node that holds choices, read by index below NumChoices, found by predicate, or
 * filtered to the valid ones and returned as a List.
 */
using StoryTime.StoryStateMachine.Choices;

namespace StoryTime.StoryStateMachine.Nodes
{
	public interface IChoiceNode : ICharacterNode
	{
		int NumChoices
		{
			get;
		}
		IChoice GetChoiceAt(int index);
		IChoice FindChoice(System.Predicate<IChoice> predicate);
		System.Collections.Generic.List<IChoice> GetValidChoices();
	}
}
