/*
 * A graph that acts as a state machine, with a default state, entry transitions, and any-state
 * transitions as an array and as a recursive list. States are found by name or by an int hash, and
 * a transition can be tested for being an entry or any-state one.
 */
using System.Collections.Generic;

namespace elbeRo.StateMachine
{
	public interface IStateMachine : elbeRo.Graphs.IGraph
	{
		IState DefaultState
		{
			get;
		}
		ITransition[] EntryTransitions
		{
			get;
		}
		List<ITransition> AnyStateTransitionsRecursive
		{
			get;
		}
		ITransition[] AnyStateTransitions
		{
			get;
		}
		IState FindStateByName(string uniqueName);
		IState FindState(int uniqueNameHash);
		bool IsAnyStateTransition(ITransition transition);
		bool IsEntryTransition(ITransition transition);
	}
}
