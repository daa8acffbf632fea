/*
 * Adds condition support, exit, entry and any-state flags, and state lifecycle callbacks to the
 * graph transition.
 */
namespace elbeRo.StateMachine
{
	public interface ITransition: elbeRo.Graphs.ITransition, IConditionalObject
	{
		bool			IsExit { get; }
		bool			IsEntryTransition { get; }
		bool			IsAnyStateTransition { get; }

		void			OnStateEntered();
		void			OnStateExit();
		void			OnStateUpdated();
	}
}
