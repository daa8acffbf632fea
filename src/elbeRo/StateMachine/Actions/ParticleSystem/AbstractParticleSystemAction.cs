/*
 * Caches, on state entry, the first ParticleSystem on GameObject or its active descendants for
 * subclasses, which act on it after calling this base.
 */
#pragma warning disable 4014

using elbeRo.StateMachine.Actions.GameObject;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	public abstract class AbstractParticleSystemAction : AbstractGameObjectAction, IStateMachineAction
	{
		protected UnityEngine.ParticleSystem particleSystem;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			// When GameObject tests false, particleSystem keeps any value stored by an earlier
			// entry.
			if (GameObject)
				particleSystem = GameObject.GetComponentInChildren<UnityEngine.ParticleSystem>();
		}
		#endregion
	}
}

#pragma warning restore 4014
