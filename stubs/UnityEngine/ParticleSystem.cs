// Stand-in of the Unity engine (not the engine): a particle system that keeps the particles emitted, which live Unity's default 5 seconds; nothing is drawn.
namespace UnityEngine
{
	using System.Collections.Generic;

	public sealed class ParticleSystem : Component
	{
		/// <summary>Unity's default start lifetime of a particle, in seconds.</summary>
		private const float Lifetime = 5f;

		private readonly List<KeyValuePair<float, Particle>> born = new List<KeyValuePair<float, Particle>>();
		private bool emissionEnabled = true;

		public struct Particle
		{
			public Vector3 position { get; set; }

			/// <summary>In degrees.</summary>
			public float rotation { get; set; }

			public float size { get; set; }
		}

		public struct EmissionModule
		{
			private readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled
			{
				get { return this.system.emissionEnabled; }
				set { this.system.emissionEnabled = value; }
			}
		}

		public EmissionModule emission { get { return new EmissionModule(this); } }

		public void Play(bool withChildren = true) { }

		public void Stop(bool withChildren = true) { }

		public void Pause(bool withChildren = true) { }

		public void Clear(bool withChildren = true)
		{
			foreach (ParticleSystem s in this.Systems(withChildren))
				s.born.Clear();
		}

		/// <summary>Emits count particles at the system's position at once.</summary>
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				this.born.Add(new KeyValuePair<float, Particle>(Time.time, new Particle { position = this.transform.position, size = 1f }));
		}

		/// <summary>Ages the particles by t seconds at once (from none with restart).</summary>
		public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
		{
			foreach (ParticleSystem s in this.Systems(withChildren))
			{
				if (restart)
					s.born.Clear();
				for (int i = 0; i < s.born.Count; i++)
					s.born[i] = new KeyValuePair<float, Particle>(s.born[i].Key - t, s.born[i].Value);
			}
		}

		/// <summary>Copies the living particles into the buffer, as many as fit; returns how many were copied.</summary>
		public int GetParticles(Particle[] particles)
		{
			List<Particle> alive = this.Alive();
			int count = System.Math.Min(alive.Count, particles.Length);
			alive.CopyTo(0, particles, 0, count);
			return count;
		}

		private List<Particle> Alive()
		{
			this.born.RemoveAll(p => Time.time - p.Key >= ParticleSystem.Lifetime);
			return this.born.ConvertAll(p => p.Value);
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? this.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}
}
