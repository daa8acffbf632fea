// Stand-in of the TouchKit gesture library (not TouchKit): a recognizer follows one finger from down to up and decides at the end whether its gesture was made.
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
	protected Vector2 startPoint;
	protected float startTime;

	internal void TouchBegan(Vector2 position)
	{
		this.startPoint = position;
		this.startTime = Time.time;
	}

	internal abstract void TouchEnded(Vector2 position);
}
