/*
 * An action held by a state and identified as a graph object, with hooks for its parent state's
 * enter, exit, update, late update and fixed update, plus the Animator IK and OnAnimatorMove
 * callbacks.
 */
using UnityEngine;
using elbeRo.Graphs;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// interface contract for actions
	/// </summary>
	public interface IAction : IGraphObject
	{
		IState Parent
		{
			get;
		}
		void OnStateEnter ();
		void OnStateExit ();
		void OnStateUpdated ();
		void OnStateLateUpdated ();
		void OnStateFixedUpdated ();
		void OnAnimatorIK(int layer);
		void OnAnimatorMove();

	}
}
