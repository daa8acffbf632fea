/*
 * Loads an object stored under Key in the local player's global parameters into a referenced story
 * parameter on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Get Object")]
	public sealed class GetObject : AbstractGlobalParameterAction
	{
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
		private InstanceParameter objectValue = null;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// Unlike the other getters, this passes the parameter's Value explicitly as the second
			// argument.
			objectValue.Value = LocalPlayer.Instance.Record.GlobalParameters.GetObject(Key, objectValue.Value);
		}
	}
}
