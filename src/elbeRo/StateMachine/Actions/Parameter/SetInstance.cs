/*
 * Copies the instance held by value into the state machine parameter referenced by parameter, on
 * state entry and optionally on each update through the base class, and reports which parameter it
 * targets.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Parameter
{
	[AddComponentMenu("Parameter/Parameter: Set Instance")]
	public sealed class SetInstance : AbstractParameterAction, ISetParameterAction
	{
		#region Properties of ISetParameterAction.
		public InstanceParameter Parameter
		{
			get => parameter;
			set => parameter = value;
		}

		public bool IsModifyingAParameter => parameter.Parameter != null;
		#endregion

		#region Fields exposed in Inspector.
		[SerializeField, elbeRo.StateMachine.Parameters.Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private InstanceParameter parameter;
		[SerializeField] private InstanceParameter value;
		#endregion

		#region Implementation of Abstract classes.
		protected override void SetParameter()
		{
			// Copies the inner Value of the source parameter rather than assigning the source
			// parameter object itself, as the sibling setters do.
			parameter.Value = value.Value;
		}
		#endregion

		#region Implementation of ISetParameterAction.
		public bool IsModifyingSpecificParameter(string parameterName)
		{
			return IsModifyingAParameter && parameter.Parameter.Name == parameterName;
		}
		#endregion
	}
}
