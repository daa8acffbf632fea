using System.Collections.Generic;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	/// <summary>
	/// Extension methods for UI elements.
	/// </summary>
	public static class UIExtension
	{
		/// <summary>
		/// Shows the texture in the image. With disableIfNull the image is shown only while it has a
		/// texture; with setNativeSize it takes the texture's size.
		/// </summary>
		public static void ApplyTexture(this RawImage image, Texture texture, bool disableIfNull = true, bool setNativeSize = false)
		{
			image.texture = texture;

			if (disableIfNull)
			{
				image.enabled = texture != null;
			}

			if (setNativeSize && texture != null)
			{
				image.SetNativeSize();
			}
		}

		/// <summary>
		/// Shows the loaded texture of the asset in the image (nothing while it is not loaded).
		/// </summary>
		public static void ApplyTexture(this RawImage image, AssetSystem.Assets.Texture2D texture, bool disableIfNull = true, bool setNativeSize = false)
		{
			image.ApplyTexture(texture != null ? texture.GetAsset<Texture>() : null, disableIfNull, setNativeSize);
		}

		/// <summary>
		/// Returns the group's items (children with a T) to the pool; only the active ones unless includeInactive.
		/// </summary>
		public static void ClearItems<T>(this LayoutGroup group, bool includeInactive = true) where T : Component
		{
			foreach (T item in group.GetComponentsInChildren<T>(includeInactive))
			{
				if (item.transform.parent == group.transform)
				{
					GameObjectPool.ReturnToPool(item.gameObject);
				}
			}
		}

		/// <summary>
		/// Fills the list with the active children of the transform, in order.
		/// </summary>
		public static void GetActivateChilds(this RectTransform parent, IList<RectTransform> result)
		{
			result.Clear();

			foreach (Transform child in parent)
			{
				if (child.gameObject.activeSelf && child is RectTransform)
				{
					result.Add((RectTransform)child);
				}
			}
		}

		/// <summary>
		/// The child nearest to the centre of the scroll view, or null when there is none.
		/// </summary>
		public static RectTransform GetClosestTransform(this ScrollRect scrollRect, IList<RectTransform> children)
		{
			Vector3 centre = scrollRect.transform.position;
			RectTransform closest = null;
			float closestDistance = float.MaxValue;

			foreach (RectTransform child in children)
			{
				float distance = (child.position - centre).sqrMagnitude;
				if (distance < closestDistance)
				{
					closestDistance = distance;
					closest = child;
				}
			}

			return closest;
		}
	}
}
