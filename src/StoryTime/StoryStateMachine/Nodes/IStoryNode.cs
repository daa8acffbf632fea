/*
 * A state in a story state machine that knows its runtime and whether it has finished.
 */
using elbeRo.StateMachine;
using elbeRo.Graphs;



namespace StoryTime.StoryStateMachine.Nodes
{
	public interface IStoryNode : IState
	{
		IStoryRuntime Runtime
		{
			get;
		}
		bool IsFinished
		{
			get;
		}
	}
}
