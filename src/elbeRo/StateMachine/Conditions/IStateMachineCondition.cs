namespace elbeRo.StateMachine.Conditions
{
	/// <summary>
	/// Marks the generic conditions that any state machine transition may hold.
	/// </summary>
	public interface IStateMachineCondition : ICondition
	{
	}
}
