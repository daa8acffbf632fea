// Stand-in of the TouchKit gesture library (not TouchKit): a swipe is a finger moved at least the minimum distance along an accepted direction, straying sideways no more than the variance.
using System;
using UnityEngine;

public class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
	private readonly TKSwipeDirection swipesToDetect;
	private readonly float minimumDistance;
	private readonly float allowedVariance;

	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect, float minimumDistance, float allowedVariance)
	{
		this.swipesToDetect = swipesToDetect;
		this.minimumDistance = minimumDistance;
		this.allowedVariance = allowedVariance;
	}

	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

	internal override void TouchEnded(Vector2 position)
	{
		float dx = position.x - this.startPoint.x;
		float dy = position.y - this.startPoint.y;
		bool horizontal = Mathf.Abs(dx) >= Mathf.Abs(dy);
		float along = horizontal ? Mathf.Abs(dx) : Mathf.Abs(dy);
		float across = horizontal ? Mathf.Abs(dy) : Mathf.Abs(dx);
		TKSwipeDirection direction = horizontal ? (dx < 0f ? TKSwipeDirection.Left : TKSwipeDirection.Right) : (dy < 0f ? TKSwipeDirection.Down : TKSwipeDirection.Up);
		if (along >= this.minimumDistance && across <= this.allowedVariance && (this.swipesToDetect & direction) != 0)
		{
			this.gestureRecognizedEvent?.Invoke(this);
		}
	}
}
