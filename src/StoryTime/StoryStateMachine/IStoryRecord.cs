/*
 * Persisted data for one story: the state machine record plus its story controller, a runtime that
 * is set from outside, and view entries added, removed and read back by name through NumViews and
 * GetViewNameAt.
 */
using elbeRo.StateMachine;
using elbeRo.Serialization;


namespace StoryTime.StoryStateMachine
{
	public interface IStoryRecord : IStateMachineRecord
	{
		IStoryController StoryController
		{
			get;
		}
		StoryTime.StoryStateMachine.IStoryRuntime Runtime
		{
			get;
			set;
		}
		int NumViews
		{
			get;
		}
		bool AddView(IStoryRuntimeView view);
		bool RemoveView(IStoryRuntimeView view);
		string GetViewNameAt(int index);
	}
}
