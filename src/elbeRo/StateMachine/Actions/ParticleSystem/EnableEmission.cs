/*
 * On state entry, turns emission of the cached particle system on or off through the
 * EnableEmission extension, either on that system alone or on it and every active ParticleSystem
 * beneath it.
 */
using elbeRo.Extensions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Actions.ParticleSystem
{
	[AddComponentMenu("ParticleSystem/ParticleSystem: Enable Emission")]
	public class EnableEmission : AbstractParticleSystemAction
	{
		[SerializeField] private BoolParameter enable;
		[SerializeField] private BoolParameter includeChildren = true;

		#region Internal actions.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			if (particleSystem)
			{
				if (!includeChildren)
				{
					particleSystem.EnableEmission(enable);
				}
				else
				{
					// GetComponentsInChildren includes the system itself, so a root with two child
					// systems yields three entries, each set to enable.
					UnityEngine.ParticleSystem[] children = particleSystem.GetComponentsInChildren<UnityEngine.ParticleSystem>();

					for (int i = 0; i < children.Length; i++)
					{
						children[i].EnableEmission(enable);
					}
				}
			}
		}
		#endregion
	}
}
