/*
 * Base for actions that work on one entry of the local player's global parameters, keyed by an
 * inspector string read-only to subclasses.
 */
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Player
{
	public abstract class AbstractGlobalParameterAction : AbstractAction
	{
		[SerializeField]
		private string key = null;

		protected AbstractGlobalParameterAction()
		{
		}

		protected string Key
		{
			get { return key; }
		}
	}
}
