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

		/// <summary>The scroll position from (0, 0), left and bottom, to (1, 1), right and top; a change raises onValueChanged.</summary>
		public Vector2 normalizedPosition
		{
			get { return this.position; }
			set
			{
				if (this.position == value)
					return;
				this.position = value;
				this.MoveContent();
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

		/// <summary>Shifts the content by the part of it that is wider or taller than the view, as the position says.</summary>
		private void MoveContent()
		{
			if (this.content == null)
				return;
			Rect view = ((RectTransform)this.transform).rect;
			Rect rect = this.content.rect;
			Vector2 anchored = this.content.anchoredPosition;
			if (rect.width > view.width)
				anchored.x = -this.position.x * (rect.width - view.width);
			if (rect.height > view.height)
				anchored.y = (1f - this.position.y) * (rect.height - view.height);
			this.content.anchoredPosition = anchored;
		}
	}
}
