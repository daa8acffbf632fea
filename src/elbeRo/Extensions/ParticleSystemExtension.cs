using UnityEngine;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for particle systems.
	/// </summary>
	public static class ParticleSystemExtension
	{
		/// <summary>
		/// Turns the emission of new particles on or off; living particles stay.
		/// </summary>
		public static void EnableEmission(this ParticleSystem particleSystem, bool enabled)
		{
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = enabled;
		}
	}
}
