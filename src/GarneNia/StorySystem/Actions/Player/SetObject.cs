/*
 * Stores the object held by an object parameter under Key in the local player's global parameters
 * on state entry.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Global Parameters/Global Parameters: Set Object")]
	public sealed class SetObject : AbstractGlobalParameterAction
	{
		/// <summary>
		/// Starts null, and OnStateEnter reads its Value, so it has to be assigned in the
		/// inspector.
		/// </summary>
		[SerializeField]
		private ObjectParameter objectValue = null;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			LocalPlayer.Instance.Record.GlobalParameters.SetObject(Key, objectValue.Value);
		}
	}
}
