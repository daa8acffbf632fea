namespace elbeRo.StateMachine.Actions.Audio
{
	/// <summary>
	/// Base of the actions that play sound.
	/// </summary>
	public abstract class AbstractAudioAction : SerializedAction, IStateMachineAction
	{
	}
}
