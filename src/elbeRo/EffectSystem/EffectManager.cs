using UnityEngine;

namespace elbeRo.EffectSystem
{
	/// <summary>
	/// Plays effects, given as settings or by the name of settings in Resources.
	/// </summary>
	public static class EffectManager
	{
		/// <summary>
		/// Plays the effect whose settings Resources holds under the name; null when there are none.
		/// </summary>
		public static EffectComponent Play(string name, Transform parent = null, Vector3 position = default(Vector3), Quaternion rotation = default(Quaternion))
		{
			EffectSettings settings = Resources.Load<EffectSettings>(name);
			if (!settings)
			{
				Debug.LogWarning("EffectManager: there is no effect named " + name);
				return null;
			}

			return Play(settings, parent, position, rotation);
		}

		/// <summary>
		/// Plays the effect at the world position, below the parent (or at the scene root).
		/// </summary>
		public static EffectComponent Play(EffectSettings settings, Transform parent, Vector3 position, Quaternion rotation)
		{
			GameObject go = new GameObject(settings.name);
			if (parent)
			{
				go.transform.SetParent(parent, false);
			}

			go.transform.position = position;
			go.transform.rotation = rotation;

			EffectComponent effect = go.AddComponent<EffectComponent>();
			effect.Play(settings);
			return effect;
		}
	}
}
