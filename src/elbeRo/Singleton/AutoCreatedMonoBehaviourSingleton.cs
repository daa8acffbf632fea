using UnityEngine;

namespace elbeRo.Singleton
{
	/// <summary>
	/// A MonoBehaviourSingleton that needs no scene object: the first access to Instance creates a
	/// GameObject named after the type and adds the component to it.
	/// </summary>
	[AddComponentMenu("")]
	public class AutoCreatedMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T>
		where T : MonoBehaviour, ISingleton
	{
		/// <summary>
		/// The instance; created with its own GameObject when none exists.
		/// </summary>
		public static new T Instance
		{
			get
			{
				if (MonoBehaviourSingleton<T>.instance == null)
				{
					// Awake of the new component registers it as the instance.
					GameObject go = new GameObject(typeof(T).Name);
					T component = go.AddComponent<T>();

					if (MonoBehaviourSingleton<T>.instance == null)
					{
						MonoBehaviourSingleton<T>.instance = component;
					}
				}

				return MonoBehaviourSingleton<T>.instance;
			}
		}
	}
}
