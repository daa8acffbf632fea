namespace elbeRo.EffectSystem
{
	using System;
	using UnityEngine;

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
			UnityEngine.Object.Destroy(this.gameObject);
		}

		/// <summary>
		/// Starts the effect of the settings.
		/// </summary>
		internal void Play(EffectSettings settings)
		{
			GameObject prefab = settings.PickEffect();
			if (prefab)
			{
				UnityEngine.Object.Instantiate(prefab, this.transform);
			}

			this.remaining = settings.Loop ? -1f : settings.Duration;
		}

		private void Update()
		{
			if (this.remaining >= 0f)
			{
				this.remaining -= Time.deltaTime;
				if (this.remaining < 0f)
				{
					this.Destroy();
				}
			}
		}

		private void OnDestroy()
		{
			if (this.OnDestroyed != null)
			{
				this.OnDestroyed(this);
			}
		}
	}
}
