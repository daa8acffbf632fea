/*
 * On state entry, starts the cached particle system playing, and its child systems when
 * includeChildren is true; does nothing if no system was found.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	[AddComponentMenu("ParticleSystem/ParticleSystem: Play")]
	public class Play : AbstractParticleSystemAction
	{
		[SerializeField] private BoolParameter includeChildren;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (particleSystem)
				particleSystem.Play(includeChildren);
		}
		#endregion
	}
}
