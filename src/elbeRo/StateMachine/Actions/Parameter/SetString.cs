/*
 * Writes the string in value into the state machine parameter referenced by parameter, on state
 * entry and optionally on each update through the base class, and reports which parameter it
 * targets.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Parameter
{
	[AddComponentMenu("Parameter/Parameter: Set String")]
	public sealed class SetString : AbstractParameterAction, ISetParameterAction
	{
		#region Properties of ISetParameterAction.
		public StringParameter Parameter
		{
			get => parameter;
			set => parameter = value;
		}

		/// <summary>
		/// Read-only access to the source parameter; unlike Parameter it has no setter.
		/// </summary>
		public StringParameter Value => value;

		public bool IsModifyingAParameter => parameter.Parameter != null;
		#endregion

		#region Fields exposed in Inspector.
		[SerializeField, elbeRo.StateMachine.Parameters.Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private StringParameter parameter;
		[SerializeField] private StringParameter value;
		#endregion

		#region Implementation of Abstract classes.
		protected override void SetParameter()
		{
			parameter.Value = value;
		}
		#endregion

		#region Implementation of ISetParameterAction.
		public bool IsModifyingSpecificParameter(string parameterName)
		{
			// The && skips the Name read when nothing is referenced; == compares exactly, so
			// "Label" never matches "label".
			return IsModifyingAParameter && parameter.Parameter.Name == parameterName;
		}
		#endregion
	}
}
