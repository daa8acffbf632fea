namespace elbeRo.StateMachine
{
	/// <summary>
	/// Marks the generic actions that any state machine state may hold.
	/// </summary>
	public interface IStateMachineAction : IAction
	{
	}
}
