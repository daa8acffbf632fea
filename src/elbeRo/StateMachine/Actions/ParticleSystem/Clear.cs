/*
 * On state entry, clears the live particles of the cached system, and of its child systems when
 * includeChildren is true; does nothing if no system was found.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	[AddComponentMenu("ParticleSystem/ParticleSystem: Clear")]
	public class Clear : AbstractParticleSystemAction
	{
		[SerializeField] private BoolParameter includeChildren;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (particleSystem)
				particleSystem.Clear(includeChildren);
		}
		#endregion
	}
}
