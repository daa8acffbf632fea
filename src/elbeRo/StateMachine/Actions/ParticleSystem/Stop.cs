/*
 * On state entry, stops the cached particle system, and its children when includeChildren is true,
 * with Unity's default stop behaviour, which ends emission but lets live particles finish.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	[AddComponentMenu("ParticleSystem/ParticleSystem: Stop")]
	public class Stop : AbstractParticleSystemAction
	{
		[SerializeField] private BoolParameter includeChildren;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (particleSystem)
				particleSystem.Stop(includeChildren);
		}
		#endregion
	}
}
