/*
 * Writes the local player's state out through LocalPlayer.Save whenever its state is entered.
 */
using UnityEngine;
using StoryTime.StoryStateMachine.Actions;
using GarneNia.Player;

namespace GarneNia.StorySystem.Actions.Player
{
	[AddComponentMenu("Raltarix/Player/Player: Save")]
	public sealed class Save : AbstractAction
	{
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			LocalPlayer.Instance.Save();
		}
	}
}
