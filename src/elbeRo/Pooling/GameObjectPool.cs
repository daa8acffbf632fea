using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Pooling
{
	/// <summary>
	/// Reuses clones of prefabs: ReturnToPool deactivates a clone and keeps it, Instantiate hands a
	/// kept clone of the same prefab out again before it makes a new one.
	/// </summary>
	public static class GameObjectPool
	{
		/// <summary>
		/// The message sent to the components of an object returned to the pool.
		/// </summary>
		private const string ReturnedToPoolMessage = "OnReturnedToPool";

		private static readonly Dictionary<GameObject, Stack<GameObject>> freeInstances = new Dictionary<GameObject, Stack<GameObject>>();
		private static readonly Dictionary<GameObject, GameObject> prefabsByInstance = new Dictionary<GameObject, GameObject>();
		private static GameObject root;

		/// <summary>
		/// A clone of the prefab under the parent, reused from the pool when one is free. It has the
		/// prefab's active state and local placement unless a world position, rotation or local scale
		/// is given; asFirstSibling true puts it first among the parent's children, otherwise last.
		/// </summary>
		public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3? position = null, Quaternion? rotation = null, Vector3? scale = null, bool? asFirstSibling = null)
		{
			GameObject instance = TakeFree(prefab);

			if (instance == null)
			{
				instance = Object.Instantiate(prefab, parent);
				prefabsByInstance[instance] = prefab;
			}
			else
			{
				Transform transform = instance.transform;
				transform.SetParent(parent, false);
				transform.localPosition = prefab.transform.localPosition;
				transform.localRotation = prefab.transform.localRotation;
				transform.localScale = prefab.transform.localScale;
				instance.SetActive(prefab.activeSelf);
			}

			if (position.HasValue)
			{
				instance.transform.position = position.Value;
			}

			if (rotation.HasValue)
			{
				instance.transform.rotation = rotation.Value;
			}

			if (scale.HasValue)
			{
				instance.transform.localScale = scale.Value;
			}

			if (asFirstSibling == true)
			{
				instance.transform.SetAsFirstSibling();
			}
			else
			{
				instance.transform.SetAsLastSibling();
			}

			return instance;
		}

		/// <summary>
		/// Deactivates a clone made by Instantiate, tells its components (OnReturnedToPool) and keeps
		/// it for reuse. An object that did not come from the pool is destroyed.
		/// </summary>
		public static void ReturnToPool(GameObject instance)
		{
			if (instance == null)
			{
				return;
			}

			GameObject prefab;
			if (!prefabsByInstance.TryGetValue(instance, out prefab) || prefab == null)
			{
				prefabsByInstance.Remove(instance);
				Object.Destroy(instance);
				return;
			}

			Stack<GameObject> free;
			if (!freeInstances.TryGetValue(prefab, out free))
			{
				free = new Stack<GameObject>();
				freeInstances.Add(prefab, free);
			}

			if (free.Contains(instance))
			{
				return;
			}

			instance.SendMessage(ReturnedToPoolMessage);
			instance.SetActive(false);
			instance.transform.SetParent(GetRoot(), false);
			free.Push(instance);
		}

		private static GameObject TakeFree(GameObject prefab)
		{
			Stack<GameObject> free;
			if (!freeInstances.TryGetValue(prefab, out free))
			{
				return null;
			}

			while (free.Count > 0)
			{
				GameObject instance = free.Pop();

				// A kept clone is gone when the scene holding the pool was torn down.
				if (instance != null)
				{
					return instance;
				}

				prefabsByInstance.Remove(instance);
			}

			return null;
		}

		private static Transform GetRoot()
		{
			if (root == null)
			{
				root = new GameObject("GameObjectPool");
				root.SetActive(false);
				Object.DontDestroyOnLoad(root);
			}

			return root.transform;
		}
	}
}
