/*
 * A story transition type for choices that adds nothing to StoryTransition.
 */
using elbeRo.Extensions;
using elbeRo.Pooling;

namespace StoryTime.StoryStateMachine
{
	public class StoryChoiceTransition : StoryTransition
	{
	}
}
