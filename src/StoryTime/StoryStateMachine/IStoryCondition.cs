using elbeRo.StateMachine.Conditions;

namespace StoryTime.StoryStateMachine
{
	/// <summary>
	/// Marks the conditions made for stories (transitions and choices of story graphs).
	/// </summary>
	public interface IStoryCondition : ICondition
	{
	}
}
