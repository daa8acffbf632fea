/*
 * Condition that passes after a swipe in the configured direction, using a recognizer built from
 * the serialized distance and variance values.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.TouchKit
{
	[AddComponentMenu("TouchKit/TouchKit: Swipe Gesture")]
	public sealed class SwipeGesture : AbstractGestureCondition
	{
		[SerializeField]
		private TKSwipeDirection swipeDirection;

		[SerializeField]
		private float minimumDistance = 40f;

		[SerializeField]
		private float allowedVariance = 35f;
		
		protected override TKAbstractGestureRecognizer CreateGestureRecognizer()
		{
			var recog = new TKSwipeRecognizer(swipeDirection, minimumDistance, allowedVariance);
			// Subscribed only once, because the base class creates this recognizer once per
			// instance.
			recog.gestureRecognizedEvent += HandleSwipeRecognizedEvent;
			return recog;
		}

		private void HandleSwipeRecognizedEvent(TKSwipeRecognizer swipeRecognizer)
		{
			SetValid(true);
		}
	}
}
