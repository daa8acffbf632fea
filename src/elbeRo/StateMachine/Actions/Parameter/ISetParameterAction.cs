namespace elbeRo.StateMachine.Actions.Parameter
{
	/// <summary>
	/// Allows to indentify a Set Parameter Action without creating a dependency towards its implementation.
	/// </summary>
	public interface ISetParameterAction
	{
		/// <summary>
		/// Lets callers filter actions by the parameter they change without referencing the
		/// concrete action type.
		/// </summary>
		bool		IsModifyingAParameter { get; }
		bool		IsModifyingSpecificParameter(string name);
	}
}
