// Stand-in of the Unity engine (not the engine): a scroll view that keeps its scroll position and velocity and moves its content to match.
namespace UnityEngine.UI
{
	using System;
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class ScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		private Vector2 position;

		public RectTransform content { get; set; }

		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public Vector2 velocity { get; set; }

		/// <summary>The scroll position from (0, 0), left and bottom, to (1, 1), right and top; setting it moves the content there, a change raises onValueChanged.</summary>
		public Vector2 normalizedPosition
		{
			get { return this.position; }
			set
			{
				bool changed = this.position != value;
				this.position = value;
				this.MoveContent();
				if (changed)
					this.onValueChanged.Invoke(value);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return this.position.x; }
			set { this.normalizedPosition = new Vector2(value, this.position.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return this.position.y; }
			set { this.normalizedPosition = new Vector2(this.position.x, value); }
		}

		public virtual void StopMovement() { this.velocity = Vector2.zero; }

		/// <summary>Keeps the content where the position says while its layout changes its size.</summary>
		private void LateUpdate()
		{
			this.MoveContent();
		}

		/// <summary>
		/// Moves the content, a child of the view, so that its left edge meets the view's at 0 and its right edge at 1, its
		/// top edge the view's at 1 and its bottom edge at 0 (along the axes where it is larger than the view).
		/// </summary>
		private void MoveContent()
		{
			if (this.content == null)
				return;
			Rect view = ((RectTransform)this.transform).rect;
			Rect rect = this.content.rect;
			this.content.anchoredPosition = new Vector2(
				view.x - rect.x - this.position.x * Mathf.Max(0f, rect.width - view.width),
				view.y + view.height - rect.y - rect.height + (1f - this.position.y) * Mathf.Max(0f, rect.height - view.height));
		}
	}
}
