/*
 * Declares how a state machine is run: start, frame hooks, pause and stop, forced state changes,
 * parameter overrides, and snapshots of the current state or transition.
 */
using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// Extends IDisposable, so whoever creates a runtime is expected to dispose it.
	/// </summary>
	public interface IStateMachineRuntime : System.IDisposable
	{
		event Action<IStateMachineRuntime, IState, IState>	OnStateEnter;
		event Action<IStateMachineRuntime, IState, IState>	OnStateExit;

		IState State { 
			get; 
		}

		IStateMachineController Controller { 
			get; 
		}

		bool IsRunning { 
			get; 
		}

		bool IsPaused { 
			get; 
		}

		StateRuntimeInfo GetCurrentStateRuntimeInfo();
		elbeRo.Graphs.TransitionRuntimeInfo GetCurrentTransitionRuntimeInfo();

		/// <summary>
		/// The argument defaults to null, so callers may start without naming a state.
		/// </summary>
		void Start(IState initialState = null);
		void Play(string stateName);		
		void Update();
		void FixedUpdate();
		void LateUpdate();
		void OnAnimatorIK(int layer);

		void Pause();
		void Stop();
		void Continue();
		void ApplyParameterOverrides(IList<ParameterOverride> parameterOverrides);
		void SetState(IState state);
	}

	/// <summary>
	/// A plain value snapshot returned by GetCurrentStateRuntimeInfo; as a struct, each returned
	/// copy is independent of the runtime.
	/// </summary>
	public struct StateRuntimeInfo
	{
		public elbeRo.Graphs.INode	node;
		public float			normalizedTime;
		public float			length;
		public bool				loop;
	}
}
