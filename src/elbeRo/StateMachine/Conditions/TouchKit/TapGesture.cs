/*
 * Condition that passes after a tap, which TouchKit recognizes within the serialized maximum
 * duration and maximum movement limits.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.TouchKit
{
	[AddComponentMenu("TouchKit/TouchKit: Tap Gesture")]
	public sealed class TapGesture : AbstractGestureCondition
	{
		[SerializeField]
		private float maxDurationForTapConsideration = 0.5f;

		[SerializeField]
		private float maxDeltaMovementForTapConsideration = 5f;
		
		protected override TKAbstractGestureRecognizer CreateGestureRecognizer()
		{
			var recog = new TKTapRecognizer(maxDurationForTapConsideration, maxDeltaMovementForTapConsideration);
			// The handler only raises the base class flag, and the next state update clears it
			// again.
			recog.gestureRecognizedEvent += HandleTapRecognizedEvent;
			return recog;
		}

		private void HandleTapRecognizedEvent(TKTapRecognizer tapRecognizer)
		{
			SetValid(true);
		}
	}
}
