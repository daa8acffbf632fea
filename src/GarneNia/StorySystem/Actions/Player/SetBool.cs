/*
 * Stores the bool parameter under Key in the local player's global parameters on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Set Bool")]
	public sealed class SetBool : AbstractGlobalParameterAction
	{
		[SerializeField]
		private BoolParameter boolValue = false;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			LocalPlayer.Instance.Record.GlobalParameters.SetBool(Key, boolValue);
		}
	}
}
