/*
 * Stores the string parameter under Key in the local player's global parameters on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Set String")]
	public sealed class SetString : AbstractGlobalParameterAction
	{
		[SerializeField]
		private StringParameter stringValue = string.Empty;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			LocalPlayer.Instance.Record.GlobalParameters.SetString(Key, stringValue);
		}
	}
}
