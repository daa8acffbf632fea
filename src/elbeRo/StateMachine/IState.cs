/*
 * A graph node that acts as a state: it belongs to a state machine, receives lifecycle callbacks,
 * and holds actions reached by index below NumActions or found and tested by type.
 */
using elbeRo.Graphs;


namespace elbeRo.StateMachine
{
	public interface IState : INode
	{
		IStateMachine ParentStateMachine
		{
			get;
		}
		int NumActions
		{
			get;
		}
		void OnEnter ();
		void OnExit ();
		void OnUpdate ();
		void OnFixedUpdate ();
		void OnLateUpdate ();
		void OnAnimatorIK (int layer);
		IAction GetAction (int i);
		T FindAction<T>() where T : class, IAction;
		bool HasAction<T>() where T : IAction;
	}
}
