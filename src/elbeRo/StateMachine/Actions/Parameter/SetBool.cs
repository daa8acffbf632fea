/*
 * Writes the bool in value into the state machine parameter that parameter references, on state
 * entry and optionally on each update through the base class, and reports by name which parameter
 * it writes.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Parameter
{
	[AddComponentMenu("Parameter/Parameter: Set Bool")]
	public sealed class SetBool : AbstractParameterAction, ISetParameterAction
	{
		#region Properties of ISetParameterAction.
		public BoolParameter Parameter
		{
			get => parameter;
			set => parameter = value;
		}

		public BoolParameter Value
		{
			get => value;
			set => this.value = value;
		}

		public bool IsModifyingAParameter => parameter.Parameter != null;
		#endregion

		#region Fields exposed in Inspector.
		/// <summary>
		/// Its attribute allows only a parameter reference, which both IsModifying members read
		/// through parameter.Parameter.
		/// </summary>
		[SerializeField, elbeRo.StateMachine.Parameters.Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private BoolParameter parameter;
		[SerializeField] private BoolParameter value;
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
			// The && stops before Name is read when nothing is referenced; == is case-sensitive,
			// so "Grounded" does not match "grounded".
			return IsModifyingAParameter && parameter.Parameter.Name == parameterName;
		}
		#endregion
	}
}
