// Stand-in of the TouchKit gesture library (not TouchKit): a tap is a finger down and up soon enough, without moving far.
using System;
using UnityEngine;

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
	private readonly float maxDurationForTapConsideration;
	private readonly float maxDeltaMovementForTapConsideration;

	public TKTapRecognizer(float maxDurationForTapConsideration, float maxDeltaMovementForTapConsideration)
	{
		this.maxDurationForTapConsideration = maxDurationForTapConsideration;
		this.maxDeltaMovementForTapConsideration = maxDeltaMovementForTapConsideration;
	}

	public event Action<TKTapRecognizer> gestureRecognizedEvent;

	internal override void TouchEnded(Vector2 position)
	{
		if (Time.time - this.startTime <= this.maxDurationForTapConsideration && Vector2.Distance(this.startPoint, position) <= this.maxDeltaMovementForTapConsideration)
			this.gestureRecognizedEvent?.Invoke(this);
	}
}
