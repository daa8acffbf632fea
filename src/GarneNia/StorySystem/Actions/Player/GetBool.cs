/*
 * Loads a bool stored under Key in the local player's global parameters into a referenced story
 * parameter on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Get Bool")]
	public sealed class GetBool : AbstractGlobalParameterAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
		private BoolParameter boolValue = null;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// The parameter is passed along with the key, and the returned value replaces its
			// contents.
			boolValue.Value = LocalPlayer.Instance.Record.GlobalParameters.GetBool(Key, boolValue);
		}
	}
}
