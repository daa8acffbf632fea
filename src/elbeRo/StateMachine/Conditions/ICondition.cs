/*
 * Declares a graph object that is notified of state lifecycle events and validated.
 */
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Conditions
{
	public interface ICondition: IGraphObject
	{
		void	OnStateEntered();
		void	OnStateUpdated();
		void 	OnStateExit();
		bool	Validate();
		void	OnTransitioned();
	}
}
