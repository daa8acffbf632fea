/*
 * Snaps a horizontal ScrollRect to one column after a drag ends, tweening
 * horizontalNormalizedPosition over snapTime. It needs a ScrollRect on the same object.
 */
using elbeRo.General;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GarneNia.UI.Menus
{
	[AddComponentMenu("GarneNia/Open World/Open World: Scroll Snap")]
	public class OpenWorldScrollSnap : CachedMonoBehaviour, IEndDragHandler
	{
		[SerializeField]
		private float snapTime;

		[SerializeField]
		private int columnNumber;

		private ScrollRect cachedScrollRect;
		private RectTransform contentRectTransform;

		protected override void Awake()
		{
			base.Awake();

			cachedScrollRect = GetComponent<ScrollRect>();
			contentRectTransform = cachedScrollRect.content.GetComponent<RectTransform>();
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.delta.x == 0)
			{
				return;
			}

			float contentWidth = cachedScrollRect.content.rect.width;
			float oneLocationColumnSize = contentWidth / columnNumber;

			// Example: content 1000 wide with 4 columns and anchored x 0 gives (500 - 0) / 250 -
			// 0.5 = 1.5, which rounds to 2. A leftward drag adds 1, giving 3, and the clamp keeps
			// the result within 0 to 3.
			int indexPosition = Mathf.RoundToInt((((contentWidth * 0.5f) - contentRectTransform.anchoredPosition.x) / oneLocationColumnSize) - 0.5f);

			indexPosition = Mathf.Clamp(indexPosition + (int)Mathf.Sign(-eventData.delta.x), 0, columnNumber - 1);

			SnapToColumn((uint)indexPosition);
		}

		public void SnapToColumn(uint columnIndex)
		{
			if (columnIndex >= columnNumber)
			{
				return;
			}

			// Column n maps to n / (columnNumber - 1) of the scroll range, so with 4 columns,
			// column 3 reaches normalized position 1.
			float oneLocationColumnSize = cachedScrollRect.content.rect.width / (columnNumber - 1);
			SnapToPosition(columnIndex * oneLocationColumnSize);
		}

		public void SnapToPosition(float targetXPosition)
		{
			Go.killAllTweensWithTarget(cachedScrollRect);
			Go.to(cachedScrollRect, snapTime, new GoTweenConfig().floatProp("horizontalNormalizedPosition", targetXPosition / cachedScrollRect.content.rect.width));
		}
	}
}
