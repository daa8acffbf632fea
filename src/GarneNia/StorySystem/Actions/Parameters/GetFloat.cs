/*
 * Reads a saved float by name from a configured story's record into a parameter of the running
 * story when its state is entered, and reports through IGetParameterAction which parameter it
 * writes.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Parameters
{
	[AddComponentMenu("Raltarix/Story/Parameters/Story Parameters: Get Float")]
	public sealed class GetFloat : AbstractParameterAction, IGetParameterAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
		private FloatParameter result = null;
		
		public FloatParameter Parameter
		{
			get { return result; }
			set { result = value; }
		}

		#region IGetParameterAction Members

		public bool IsModifyingAParameter
		{
			// True only when the result field points at an actual story parameter.
			get { return result.Parameter != null; }
		}

		#endregion

		#region AbstractAction Interface Implementations

		/// <inheritdoc />
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			result.Value = Record.GetFloat(ParameterName);
		}

		#endregion
		#region IGetParameterAction Members

		public bool IsModifyingSpecificParameter(string parameterName)
		{
			// Compares names with case-sensitive string equality and returns false when no
			// parameter is referenced.
			return IsModifyingAParameter ? result.Parameter.Name == parameterName : false;
		}

		#endregion
	}
}
