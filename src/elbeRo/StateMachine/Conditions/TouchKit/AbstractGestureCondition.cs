/*
 * Turns a TouchKit gesture into a condition. On state entry a recognizer built by the subclass is
 * registered with TouchKit. A recognition sets the flag that Validate reports, and state exit
 * unregisters the recognizer.
 */
namespace elbeRo.StateMachine.Conditions.TouchKit
{
	/// <summary>
	/// Abstract TouchKit condition.
	/// </summary>
	public abstract class AbstractGestureCondition : SerializedCondition, IStateMachineCondition
	{
		private bool isValid;
		private TKAbstractGestureRecognizer gestureRecognizer;
		protected abstract TKAbstractGestureRecognizer CreateGestureRecognizer();

		public override bool Validate()
		{
			return isValid;
		}

		public override void OnStateEntered()
		{
			base.OnStateEntered();

			SetValid(false);

			// create gesture recogniser.
			if (gestureRecognizer == null)
			{
				// Built once and reused on later entries, so the subclass's event wiring and
				// serialized settings are fixed at first entry.
				gestureRecognizer = CreateGestureRecognizer();
			}

			// add to touch kit.
			global::TouchKit.addGestureRecognizer(gestureRecognizer);
		}

		public override void OnStateExit()
		{
			if (gestureRecognizer != null)
			{
				// remove from touch kit.
				global::TouchKit.removeGestureRecognizer(gestureRecognizer);
			}

			base.OnStateExit();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			// Because the flag is cleared on every update, a recognition is visible to Validate
			// only until the next OnStateUpdated call.
			SetValid(false);
		}

		protected void SetValid(bool valid)
		{
			isValid = valid;
		}
	}
}
