using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI.Components
{
	/// <summary>
	/// Scrolls the ScrollRect on its game object so that one of its content's children sits in the
	/// view, and tells which one.
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollSnapToChildren : MonoBehaviour
	{
		[SerializeField]
		private bool horizontal = true;

		/// <summary>
		/// Raised with the child that was snapped to.
		/// </summary>
		public event Action<Transform> OnSnapped;

		/// <summary>
		/// Scrolls to the target, one of the given children of the content in their order.
		/// </summary>
		public void Snap(IList<RectTransform> children, RectTransform target)
		{
			ScrollRect scrollRect = GetComponent<ScrollRect>();
			int index = children.IndexOf(target);
			float position = children.Count > 1 ? index / (float)(children.Count - 1) : 0f;

			scrollRect.StopMovement();
			if (horizontal)
			{
				scrollRect.horizontalNormalizedPosition = position;
			}
			else
			{
				// Vertical positions count from the bottom, children from the top.
				scrollRect.verticalNormalizedPosition = 1f - position;
			}

			if (OnSnapped != null)
			{
				OnSnapped(target);
			}
		}
	}
}
