namespace elbeRo.StateMachine.Conditions.UI
{
	/// <summary>
	/// Abstract UI condition.
	/// </summary>
	public abstract class AbstractUICondition : SerializedCondition, IStateMachineCondition
	{
	}
}
