/*
 * Subclasses supply SetParameter, which runs once on state entry and again on each state update
 * while everyFrame is true.
 */
namespace elbeRo.StateMachine.Actions.Parameter
{
	public abstract class AbstractParameterAction : SerializedAction, IStateMachineAction
	{
		/// <summary>
		/// Throws when ParentStateMachine is not a SerializedStateMachine, because the first cast
		/// then yields null; yields null when its Controller is not a StateMachineController.
		/// </summary>
		public StateMachineController StateMachineController => (Parent.ParentStateMachine as SerializedStateMachine).Controller as StateMachineController;

		#region Fields exposed in Inspector.
		[UnityEngine.SerializeField] protected bool everyFrame;
		#endregion

		protected abstract void SetParameter();

		#region Implementation of Abstract classes.
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			SetParameter();
		}

		public override void OnStateUpdated()
		{
			base.OnStateUpdated();

			if (everyFrame)
				SetParameter();
		}
		#endregion
	}
}
