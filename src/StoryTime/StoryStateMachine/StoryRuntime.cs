/*
 * Runs one story as a state machine tied to an IStoryRecord. The record supplies parameters, a
 * saved state hash and open view names, and it is updated on every SetState and view change. Start
 * either resumes at the saved node with the recorded views or opens the default story view.
 * Automatic transitions skip choice transitions, which only SelectChoice follows. While
 * View.IsPending, state entry is deferred and Update finishes it.
 */
using elbeRo.StateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections.Generic;

namespace StoryTime.StoryStateMachine
{
    public class StoryRuntime : StateMachineRuntime, IStoryRuntime
    {
        public event Action<IStoryRuntime, IChoice> OnChoiceSelected = (a, b) => { };
        public event Action<IStoryRuntime, IStoryNode> OnStoryNodeFinished = (a, b) => { };

        /// <summary>
        /// These hold the state and previous state whose EnterState was deferred by SetState while
        /// the view was pending; Update consumes them.
        /// </summary>
        private IState delayedNextState;
        private IState delayedLastState;

        private Dictionary<Type,Delegate> delegates = new Dictionary<Type, Delegate>();
 
        /// <summary>
        /// Links record and runtime both ways, then replaces DefaultNode with the node of the same
        /// Guid found in the controller's Story.
        /// </summary>
        public StoryRuntime(IStoryRecord storyRecord) : base(storyRecord.StoryController)
        {
            storyRecord.Runtime = this;
            Record = storyRecord;
            StoryController.InitializeParameters(Record.Parameters);
            StoryController.StateMachine.DefaultNode = (StoryController as StoryController).Story.FindNode(StoryController.StateMachine.DefaultNode.Guid);
        }

        public IStoryController StoryController
        {
            get
            {
                return Controller as IStoryController;
            }
        }

        public IStoryRuntimeView View { get; private set; }
        public IStoryRecord Record { get; private set; }

        public override void Start(IState initialState = null)
        {
            if (!IsRunning)
            {
                // A nonzero hash means a saved position. If its node is not found, the warning is
                // logged and the fresh start below runs instead.
                if (Record.CurrentStateUniqueHash != 0)
                {
                    IState node = StateMachine.FindNode(Record.CurrentStateUniqueHash) as IState;
                    if (node != null)
                    {
                        OpenAllViews(Record);
                        base.Start(node);
                        return;
                    }
                    UnityEngine.Debug.LogWarning("Can not find saved story node state of hash " + Record.CurrentStateUniqueHash);
                }

                // On a fresh start only the StoryViewName view is opened, and OpenView also
                // records it for a later resume.
                IStoryRuntimeView storyView = elbeRo.Singleton.MonoBehaviourSingleton<elbeRo.UI.Window.MenuManager>.Instance.GetModalDialog(StoryController.StoryViewName) as IStoryRuntimeView;
                if (storyView != null)
                {
                    OpenView(storyView, null);
                }

                base.Start(initialState);
            }
            else
            {
                UnityEngine.Debug.LogError("The story is already running: " + StoryController.StoryViewName);
            }
        }

        protected override IState ValidateTransitions()
        {
            // Transitions are checked in list order and the first unmuted, non-choice transition
            // that validates wins. Null means stay in the current state.
            for (int imax = currentTransitions.Count, i = 0; i < imax; i++)
            {
                elbeRo.Graphs.ITransition transition = currentTransitions[i];
                if (!transition.Mute && !(transition is StoryChoiceTransition) && transition.Validate())
                {
                    return transition.GetNextNode() as IState;
                }
            }
            return null;
        }

        public override void SetState(IState state)
        {
            // The record receives every request, including one for the current State, before the
            // equality check.
            Record.SetState(state);
            if (State != state)
            {
                IState lastState = State;
                // Exit runs at once and only entry may be deferred. A second SetState before the
                // view is done replaces the deferred pair, so only the latest state is entered,
                // with the intermediate state as its last state.
                ExitState(lastState, state);
                time = 0;
                State = state;

                if (View != null && View.IsPending) // Postpone till the current view is done
                {
                    delayedNextState = state;
                    delayedLastState = lastState;
                }
                else
                {
                    EnterState(state, lastState);
                }
            }
        }

        public virtual void SelectChoice(IChoice choice)
        {
            // The choice is notified first. Its target is then picked from the parent's
            // transitions filtered by UniqueName, and listeners hear of the choice before the
            // state changes.
            choice.OnSelected();
            using (elbeRo.Pooling.CachedList<elbeRo.Graphs.ITransition> choiceTransitions = elbeRo.Pooling.CachedList<elbeRo.Graphs.ITransition>.Get())
            {
                choice.Parent.GetTransitions(choiceTransitions, choice.UniqueName);
                elbeRo.Graphs.INode targetNode = elbeRo.Graphs.GraphUtilities.ValidateTransitions(choiceTransitions);
                if (OnChoiceSelected != null)
                {
                    OnChoiceSelected(this, choice);
                }
                SetState(targetNode as IState);
            }
        }

        public void StoryNodeFinished(IStoryNode storyNode)
        {
            if (OnStoryNodeFinished != null)
            {
                OnStoryNodeFinished(this, storyNode);
            }
        }

        public override void Update()
        {
            // The deferred entry runs before base.Update, once the runtime is running and no view
            // is pending.
            if (IsRunning && delayedNextState != null && (View == null || !View.IsPending))
            {
                EnterState(delayedNextState, delayedLastState);
                delayedNextState = null;
            }
            base.Update();
        }

        public override void Dispose()
        {
            // The view is closed without a transition, and the record is unlinked before base
            // disposal.
            if (View != null)
            {
                View.CloseImmediately();
            }
            Record.Runtime = null;
            Record = null;
            View = null;
            base.Dispose();
        }

        public void OpenView(IStoryRuntimeView view, Action onOpened = null)
        {
            // OpenView adds the view to the record so that OpenAllViews can reopen it on resume;
            // ShowView alone does not record it.
            Record.AddView(view);
            ShowView(view, onOpened);
        }

        protected void OpenAllViews(IStoryRecord storyRecord)
        {
            // Views are shown in recorded order, and names that don't resolve to an
            // IStoryRuntimeView are skipped. View ends up as the last one shown.
            for (int imax = storyRecord.NumViews, i = 0; i < imax; i++)
            {
                string viewName = storyRecord.GetViewNameAt(i);
                IStoryRuntimeView storyView = elbeRo.Singleton.MonoBehaviourSingleton<elbeRo.UI.Window.MenuManager>.Instance.GetModalDialog(viewName) as IStoryRuntimeView;
                if (storyView != null)
                {
                    ShowView(storyView, null);
                }
            }
        }

        public void CloseView(IStoryRuntimeView view, Action onClosed = null)
        {
            // View is cleared before Close starts, so SetState is no longer deferred while this
            // view closes.
            Record.RemoveView(view);
            View = null;
            view.Close(onClosed);
        }

        protected void ShowView(string viewName, Action onOpened = null)
        {
            IStoryRuntimeView storyView = elbeRo.Singleton.MonoBehaviourSingleton<elbeRo.UI.Window.MenuManager>.Instance.GetModalDialog(viewName) as IStoryRuntimeView;
            ShowView(storyView, onOpened);
        }

        protected void ShowView(IStoryRuntimeView view, Action onOpened = null)
        {
            // Binds the view to this runtime and makes it the current View without touching the
            // record.
            view.Show(this, onOpened);
            View = view;
        }
    }
}
