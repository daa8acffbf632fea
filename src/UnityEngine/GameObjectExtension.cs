namespace UnityEngine
{
	/// <summary>
	/// Extension methods for game objects (in the engine's namespace, so every script that uses the engine has them).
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
						child.SendMessage(ParentBeingDeactivatedMessage);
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
		/// Puts the object, and with includeChildren everything below it, on the layer.
		/// </summary>
		public static void SetLayer(this GameObject gameObject, int layer, bool includeChildren = false)
		{
			gameObject.layer = layer;

			if (includeChildren)
			{
				foreach (Transform child in gameObject.transform)
				{
					child.gameObject.SetLayer(layer, true);
				}
			}
		}
	}
}
