using System;
using UnityEngine;

namespace elbeRo.EffectSystem
{
	/// <summary>
	/// A playing effect. A non-looping one destroys itself when its time is over.
	/// </summary>
	public class EffectComponent : MonoBehaviour
	{
		private float remaining = -1f;

		/// <summary>
		/// Raised when the effect's game object is destroyed.
		/// </summary>
		public event Action<EffectComponent> OnDestroyed;

		/// <summary>
		/// Ends the effect.
		/// </summary>
		public void Destroy()
		{
			UnityEngine.Object.Destroy(gameObject);
		}

		/// <summary>
		/// Starts the effect of the settings.
		/// </summary>
		internal void Play(EffectSettings settings)
		{
			GameObject prefab = settings.PickEffect();
			if (prefab)
			{
				UnityEngine.Object.Instantiate(prefab, transform);
			}

			remaining = settings.Loop ? -1f : settings.Duration;
		}

		private void Update()
		{
			if (remaining >= 0f)
			{
				remaining -= Time.deltaTime;
				if (remaining < 0f)
				{
					Destroy();
				}
			}
		}

		private void OnDestroy()
		{
			if (OnDestroyed != null)
			{
				OnDestroyed(this);
			}
		}
	}
}
