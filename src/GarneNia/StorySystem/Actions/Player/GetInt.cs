/*
 * Loads an int stored under Key in the local player's global parameters into a referenced story
 * parameter on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Get Int")]
	public sealed class GetInt : AbstractGlobalParameterAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
		private IntParameter intValue = null;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// The parameter is passed along with the key, and the returned value replaces its
			// contents.
			intValue.Value = LocalPlayer.Instance.Record.GlobalParameters.GetInt(Key, intValue);
		}
	}
}
