/*
 * What an action inside a story can reach: the story node holding it, the root story and the
 * running story runtime.
 */
using elbeRo.StateMachine;

using StoryTime.StoryStateMachine.Nodes;

namespace StoryTime.StoryStateMachine
{
	public interface IStoryAction
	{
		IStoryNode ParentStoryNode
		{
			get;
		}
		IStory RootStory
		{
			get;
		}
		StoryTime.StoryStateMachine.IStoryRuntime Runtime
		{
			get;
		}
	}
}
