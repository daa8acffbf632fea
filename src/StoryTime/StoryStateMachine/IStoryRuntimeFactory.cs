namespace StoryTime.StoryStateMachine
{
	public interface IStoryRuntimeFactory
	{
		/// <summary>
		/// Creates a runtime from its persisted record.
		/// </summary>
		IStoryRuntime CreateStoryRuntime(IStoryRecord storyRecord);
	}
}
