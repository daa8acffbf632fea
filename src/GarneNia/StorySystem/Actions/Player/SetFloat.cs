/*
 * Stores the float parameter under Key in the local player's global parameters on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Set Float")]
	public sealed class SetFloat : AbstractGlobalParameterAction
	{
		[SerializeField]
		private FloatParameter floatValue = 0f;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			LocalPlayer.Instance.Record.GlobalParameters.SetFloat(Key, floatValue);
		}
	}
}
