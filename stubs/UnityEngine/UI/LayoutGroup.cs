// Stand-in of the Unity engine (not the engine): the base of the components that lay out their children, one after another, and take their size.
namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class LayoutGroup : UIBehaviour
	{
		/// <summary>True where the children go from the top down, false where they go from the left to the right.</summary>
		internal abstract bool Vertical { get; }

		/// <summary>
		/// Places the active children one after another from the top left corner, each by its size, and sizes the
		/// group to hold them (Unity lays out before it draws a frame, or at once when a rebuild is forced).
		/// </summary>
		internal void Arrange()
		{
			RectTransform group = (RectTransform)this.transform;
			Vector2 size = Vector2.zero;
			foreach (Transform child in group)
			{
				if (child.gameObject.activeSelf && child is RectTransform)
				{
					Vector2 childSize = ((RectTransform)child).sizeDelta;
					size = this.Vertical
						? new Vector2(Mathf.Max(size.x, childSize.x), size.y + childSize.y)
						: new Vector2(size.x + childSize.x, Mathf.Max(size.y, childSize.y));
				}
			}
			group.sizeDelta = size;

			Rect bounds = group.rect;
			float offset = 0f;
			foreach (Transform child in group)
			{
				RectTransform item = child as RectTransform;
				if (item == null || !child.gameObject.activeSelf)
					continue;
				Vector2 childSize = item.sizeDelta;
				float left = bounds.x + (this.Vertical ? 0f : offset);
				float top = bounds.y + bounds.height - (this.Vertical ? offset : 0f);
				item.anchoredPosition = new Vector2(left + item.pivot.x * childSize.x, top - (1f - item.pivot.y) * childSize.y);
				offset += this.Vertical ? childSize.y : childSize.x;
			}
		}

		private void LateUpdate()
		{
			this.Arrange();
		}
	}
}
