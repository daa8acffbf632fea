/*
 * Writes value into the trigger parameter referenced by parameter, on state entry and optionally
 * on each update through the base class, and reports which parameter it targets.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.Parameter
{
	[AddComponentMenu("Parameter/Parameter: Set Trigger")]
	public sealed class SetTrigger : AbstractParameterAction, ISetParameterAction
	{
		#region Properties of ISetParameterAction.
		public TriggerParameter Parameter
		{
			get => parameter;
			set => parameter = value;
		}

		public bool IsModifyingAParameter => parameter.Parameter != null;
		#endregion

		#region Fields exposed in Inspector.
		[SerializeField, elbeRo.StateMachine.Parameters.Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)] private TriggerParameter parameter;
		[SerializeField] private TriggerParameter value;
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
			// The && skips the Name read when nothing is referenced; the match is exact and
			// case-sensitive, so "Jump" never matches "jump".
			return IsModifyingAParameter && parameter.Parameter.Name == parameterName;
		}
		#endregion
	}
}
