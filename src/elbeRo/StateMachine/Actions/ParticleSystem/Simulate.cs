/*
 * On state entry, fast-forwards the cached particle system by time seconds and leaves it paused;
 * widthChildren extends this to child systems.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	[AddComponentMenu("ParticleSystem/ParticleSystem: Simulate")]
	public class Simulate : AbstractParticleSystemAction
	{
		[SerializeField] private FloatParameter time;
		[SerializeField] private BoolParameter widthChildren;
		/// <summary>
		/// When true the system restarts first, so a time of 2 gives the state two seconds after a
		/// fresh start; when false it advances from where it is.
		/// </summary>
		[SerializeField] private bool restart;
		[SerializeField] private bool fixedTimeStep;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (particleSystem)
				particleSystem.Simulate(time, widthChildren, restart, fixedTimeStep);
		}
		#endregion
	}
}
