using elbeRo.Extensions;
using elbeRo.General;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Rendering
{
	/// <summary> Replacement for Shuriken point sprite renderer, which enables use of models as particles </summary>
	[AddComponentMenu("elbeRo/Rendering/GameObjectParticleRenderer")]
	[RequireComponent(typeof(ParticleSystem))]
	public class GameObjectParticleRenderer : CachedMonoBehaviour
	{
		/// <summary> Prefab to use for instances </summary>
		public GameObject prefab;
		
		/// <summary> Cached particle system reference </summary>
		private ParticleSystem cachedParticleSystem;
		
		/// <summary> Axis around which to rotate the particle </summary>
		public Vector3 rotationAxis = Vector3.forward;

		/// <summary> List of particle transforms </summary>
		private List<Transform> particleInstances = new List<Transform>();

		/// <summary> Particle buffer </summary>
		private ParticleSystem.Particle[] particles = new ParticleSystem.Particle[256];
		
		protected override void Awake()
		{
			base.Awake();
			
			cachedParticleSystem = GetComponent <ParticleSystem>();
		}
		#region Update
		/// <summary> Moves particle instances to their respective positions </summary>
		private void LateUpdate()
		{
			//Fetch particles
			int particleCount = cachedParticleSystem.GetParticles(particles);
			
			// GetParticles copies at most the 256-slot buffer, so particleCount never exceeds 256
			// and any particles beyond that get no instance. Instances are only ever added, so the
			// list keeps its largest size and spares are deactivated below.
			int instanceCount = this.particleInstances.Count;

			//Add remaining instances
			if(instanceCount < particleCount)
			{
				int toCreate = particleCount - instanceCount;
				
				//Create instance(s)
				for(int i = 0; i < toCreate; i++)
				{
					GameObject instance = elbeRo.Pooling.GameObjectPool.Instantiate(this.prefab, this.cachedTransform);

					//Cache transform
					this.particleInstances.Add(instance.transform);
					
					//Update instance count
					instanceCount++;
				}
			}
			
			//Update instances
			for(int i = 0; i < instanceCount; i++)
			{
				// Instance i follows particle i of this frame's buffer.
				Transform trans = this.particleInstances[i];
				
				//Update active particle
				if(i < particleCount)
				{
					//Reactivate particle if it has been dormant (e.g if buffer ran out)
					if(!trans.gameObject.IsActive())
						trans.gameObject.SetActive(true);
					
					ParticleSystem.Particle particle = particles[i];
					trans.position = particle.position;
					// particle.rotation is in degrees, as AngleAxis expects: 90 gives a quarter
					// turn about rotationAxis.
					trans.rotation = Quaternion.AngleAxis(particle.rotation, rotationAxis);
					// Particle size becomes a uniform scale, e.g. size 0.5 gives (0.5, 0.5, 0.5).
					trans.localScale = Vector3.one * particles[i].size;
				}
				
				//Deactivate remaining particles (if any)
				else if(trans.gameObject.IsActive())
					trans.gameObject.SetActive(false);
			}
		}
		#endregion
	}
}
