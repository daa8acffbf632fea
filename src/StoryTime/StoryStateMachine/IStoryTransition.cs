/*
 * A graph transition that also knows its parent story and the running story runtime.
 */
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{
	public interface IStoryTransition : ITransition
	{
		IStory ParentStory
		{
			get;
		}
		IStoryRuntime Runtime
		{
			get;
		}
	}
}
