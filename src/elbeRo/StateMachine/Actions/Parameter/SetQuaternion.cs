/*
 * Writes the rotation in value into the state machine parameter referenced by parameter, on state
 * entry and optionally on each update through the base class, and reports which parameter it
 * targets.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Parameter
{
	[AddComponentMenu("Parameter/Parameter: Set Quaternion")]
	public sealed class SetQuaternion : AbstractParameterAction, ISetParameterAction
	{
		#region Properties of ISetParameterAction.
		public QuaternionParameter Parameter
		{
			get => parameter;
			set => parameter = value;
		}

		/// <summary>
		/// Tests parameter.Parameter through its conversion to bool rather than a != null
		/// comparison, and IsModifyingSpecificParameter relies on it to guard the Name read.
		/// </summary>
		public bool IsModifyingAParameter => parameter.Parameter;
		#endregion

		#region Fields exposed in Inspector.
		[SerializeField, elbeRo.StateMachine.Parameters.Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private QuaternionParameter parameter;
		[SerializeField] private QuaternionParameter value;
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
			return IsModifyingAParameter && parameter.Parameter.Name == parameterName;
		}
		#endregion
	}
}
