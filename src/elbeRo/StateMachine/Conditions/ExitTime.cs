/*
 * Passes once a fixed delay has passed since the state was entered, measured on either the scaled
 * or the unscaled clock.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Conditions
{
	[AddComponentMenu("Time/Exit Time")]
	public sealed class ExitTime : SerializedCondition, IStateMachineCondition
	{
		[SerializeField]
		private FloatParameter time = 0f;

		[SerializeField]
		private BoolParameter unscaled = true;

		private float exitTime;

		public override void OnStateEntered()
		{
			// The deadline is fixed at entry. A delay of 2 entered at clock 10 validates from 12
			// on, and a zero or negative delay passes on the first check.
			exitTime = time.Value + (unscaled.Value ? Time.unscaledTime : Time.time);
		}

		public override bool Validate()
		{
			return (unscaled.Value ? Time.unscaledTime : Time.time) >= exitTime;
		}
	}
}
