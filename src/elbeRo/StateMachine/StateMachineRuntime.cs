/*
 * Runs one state machine on its own cloned controller, so parameter changes stay in this runtime.
 * Start, Play and transitions all go through SetState, which exits the old state and then enters
 * the new one. Update, FixedUpdate, LateUpdate and OnAnimatorIK forward the frame to the current
 * state only while it is running, not paused and has a state. A nested pause count decides
 * IsPaused, and the transition list is rebuilt on every entry.
 */
using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// Plays a clone of a controller: enters a state (its actions, then its transitions' hooks, then
	/// OnStateEnter), updates it each frame and follows the first transition that validates. A
	/// callback may stop or dispose the runtime; every step checks IsRunning after its callbacks.
	/// </summary>
	public class StateMachineRuntime : IStateMachineRuntime
	{
		/// <summary>
		/// Both events start with an empty handler, so they can be raised without a null check.
		/// </summary>
		public event Action<IStateMachineRuntime, IState, IState> OnStateEnter = (r, s, l) => { };
		public event Action<IStateMachineRuntime, IState, IState> OnStateExit = (r, s, n) => { };

		/// <summary>
		/// The current state's transitions followed by the any-state transitions of the graph.
		/// </summary>
		protected IList<Graphs.ITransition> currentTransitions = new List<Graphs.ITransition>();

		/// <summary>
		/// Seconds spent in the current state.
		/// </summary>
		protected float time;

		/// <summary>
		/// The runtime drives a clone, and the clone is linked back to this runtime; Dispose
		/// removes that link.
		/// </summary>
		public StateMachineRuntime(IStateMachineController controller)
		{
			Controller = (IStateMachineController)controller.Instantiate();
			Controller.Runtime = this;
		}

		public IStateMachineController Controller { get; private set; }

		public IState State { get; protected set; }

		public bool IsRunning { get; private set; }

		public bool IsPaused { get; private set; }

		protected IStateMachine StateMachine
		{
			get { return Controller != null ? Controller.StateMachine : null; }
		}

		/// <summary>
		/// Resets the pause count before choosing the state. The choice is the given state, then
		/// the default state, then the first valid node if that node is an IState.
		/// </summary>
		public virtual void Start(IState initialState = null)
		{
			IsRunning = true;
			IsPaused = false;
			pauses = 0;
			IState state = initialState ?? StateMachine.DefaultState ?? StateMachine.GetFirstValidNode() as IState;
			SetState(state);
		}

		public void Play(string stateName)
		{
			SetState(StateMachine.FindStateByName(stateName));
		}

		public virtual void Update()
		{
			if (!IsRunning || IsPaused || State == null)
			{
				return;
			}

			// Time is added before OnUpdate, so a state sees its own time including this frame.
			time += UnityEngine.Time.deltaTime;
			State.OnUpdate();
			// OnUpdate may have stopped, paused or cleared the runtime, so the guard is checked
			// again before transitions are tried.
			if (!IsRunning || IsPaused || State == null)
			{
				return;
			}

			IState next = ValidateTransitions();
			if (next != null && IsRunning)
			{
				SetState(next);
			}
		}

		public void FixedUpdate()
		{
			if (IsRunning && !IsPaused && State != null)
			{
				State.OnFixedUpdate();
			}
		}

		public void LateUpdate()
		{
			if (IsRunning && !IsPaused && State != null)
			{
				State.OnLateUpdate();
			}
		}

		public void OnAnimatorIK(int layer)
		{
			if (IsRunning && !IsPaused && State != null)
			{
				State.OnAnimatorIK(layer);
			}
		}

		/// <summary>
		/// Pauses nest: two calls to Pause need two calls to Continue before IsPaused is false
		/// again.
		/// </summary>
		public void Pause()
		{
			pauses++;
			IsPaused = true;
		}

		public void Continue()
		{
			// Extra calls to Continue stay at zero and never go negative. For example, with one
			// pause, two Continue calls give 0, then 0.
			pauses = pauses > 0 ? pauses - 1 : 0;
			IsPaused = pauses > 0;
		}

		private int pauses;

		public void Stop()
		{
			if (IsRunning && State != null)
			{
				// The state is exited with a null next state, so OnStateExit handlers can tell a
				// stop from a transition.
				ExitState(State, null);
			}
			IsRunning = false;
			State = null;
		}

		public virtual void SetState(IState state)
		{
			// Setting the current state again does nothing, so the state is not exited and entered
			// again.
			if (State == state)
			{
				return;
			}
			IState lastState = State;
			ExitState(lastState, state);
			// An OnExit handler that stops the runtime prevents the next state from being entered.
			if (!IsRunning)
			{
				return;
			}
			time = 0;
			State = state;
			EnterState(state, lastState);
		}

		protected virtual void EnterState(IState state, IState lastState)
		{
			// The list is cleared even for a null state, so a null state cannot follow any stale
			// transition.
			currentTransitions.Clear();
			if (state == null || !IsRunning)
			{
				return;
			}
			// Transitions are gathered before OnEnter, so the state's own transitions are checked
			// before the graph's any-state transitions.
			state.GetTransitions(currentTransitions);
			foreach (ITransition transition in StateMachine.AnyStateTransitionsRecursive)
			{
				currentTransitions.Add(transition);
			}
			state.OnEnter();
			if (IsRunning)
			{
				OnStateEnter(this, state, lastState);
			}
		}

		protected virtual void ExitState(IState state, IState nextState)
		{
			if (state == null || !IsRunning)
			{
				return;
			}
			state.OnExit();
			if (IsRunning)
			{
				OnStateExit(this, state, nextState);
			}
		}

		/// <summary>
		/// The next state of the first unmuted transition that validates, or null to stay.
		/// </summary>
		protected virtual IState ValidateTransitions()
		{
			return GraphUtilities.ValidateTransitions(currentTransitions) as IState;
		}

		public StateRuntimeInfo GetCurrentStateRuntimeInfo()
		{
			// normalizedTime holds the seconds spent in the state, not a fraction.
			return new StateRuntimeInfo { node = State, normalizedTime = time };
		}

		public TransitionRuntimeInfo GetCurrentTransitionRuntimeInfo()
		{
			return new TransitionRuntimeInfo();
		}

		public void ApplyParameterOverrides(IList<ParameterOverride> parameterOverrides)
		{
			foreach (ParameterOverride parameterOverride in parameterOverrides)
			{
				IStateMachineParameter parameter = Controller.GetParameter(parameterOverride.ParameterName);
				// Overrides that are disabled, or that name no parameter, are skipped. An enabled
				// override writes all of its typed values, whatever the parameter's type.
				if (parameterOverride.Enabled && parameter != null)
				{
					parameter.BoolValue = parameterOverride.BoolValue;
					parameter.IntValue = parameterOverride.IntValue;
					parameter.FloatValue = parameterOverride.FloatValue;
					parameter.StringValue = parameterOverride.StringValue;
					parameter.Vector2Value = parameterOverride.Vector2Value;
					parameter.Vector3Value = parameterOverride.Vector3Value;
					parameter.QuaternionValue = parameterOverride.QuaternionValue;
					parameter.ColorValue = parameterOverride.ColorValue;
					parameter.ObjectValue = parameterOverride.ObjectReferenceValue;
				}
			}
		}

		/// <summary>
		/// Stops without exit callbacks and lets go of the controller clone.
		/// </summary>
		public virtual void Dispose()
		{
			IsRunning = false;
			IsPaused = false;
			pauses = 0;
			State = null;
			currentTransitions.Clear();
			if (Controller != null)
			{
				Controller.Runtime = null;
			}
		}
	}
}
