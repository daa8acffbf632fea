namespace elbeRo.Extensions
{
	using UnityEngine;

	/// <summary>
	/// Extension methods for game objects.
	/// </summary>
	public static class GameObjectExtension
	{
		/// <summary>
		/// The message sent to the active scripts below an object that is about to be deactivated.
		/// </summary>
		private const string ParentBeingDeactivatedMessage = "OnParentBeingDeactivated";

		/// <summary>
		/// Sets the object active or inactive. Before an active object is deactivated, its active
		/// children are sent OnParentBeingDeactivated, so they can clean up while still active.
		/// </summary>
		public static void SetActiveAndNotifyChildren(this GameObject gameObject, bool value)
		{
			if (!value && gameObject.activeInHierarchy)
			{
				foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
				{
					if (child != gameObject.transform)
					{
						child.SendMessage(GameObjectExtension.ParentBeingDeactivatedMessage);
					}
				}
			}

			gameObject.SetActive(value);
		}

		/// <summary>
		/// True when the object itself is set active (its parents may still be inactive).
		/// </summary>
		public static bool IsActive(this GameObject gameObject)
		{
			return gameObject.activeSelf;
		}

		/// <summary>
		/// Sets the layer of the object, and of every object below it when recursive.
		/// </summary>
		public static void SetLayer(this GameObject gameObject, int layer, bool recursive = false)
		{
			gameObject.layer = layer;
			if (recursive)
			{
				foreach (Transform child in gameObject.transform)
				{
					child.gameObject.SetLayer(layer, true);
				}
			}
		}
	}
}
