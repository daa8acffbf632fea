/*
 * Represents one state as a graph node that owns an ordered list of action objects. Each lifecycle
 * callback goes first to the enabled, non-null actions and then, for enter, exit and update, to
 * the inherited transitions. Cloning copies every action into the cloned state, and destroying the
 * state destroys its actions. The parameter queries walk actions and then transitions to report
 * which of them use a given parameter name.
 */
using System;
using System.Collections.Generic;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine
{
  [Serializable]
  public class SerializedState : SerializedNode, IState
  {
    /// <summary>
    /// Actions run in list order; GetAction indexes into it and the cloning code replaces entries
    /// by the same index.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    [VerifyContiguous]
    protected List<SerializedAction> actions;

    /// <summary>
    /// A direct cast, so a parent that is not an IStateMachine throws InvalidCastException.
    /// </summary>
    public IStateMachine ParentStateMachine
    {
      get { return (IStateMachine)Parent; }
    }

    public int NumActions
    {
      get { return actions.Count; }
    }

    /// <summary>
    /// The base state accepts only SerializedAction; subclasses can override this to offer other
    /// action types.
    /// </summary>
    public virtual Type[] ActionTypes
    {
      get
      {
        return new[] { typeof(SerializedAction) };
      }
    }

    #region Variable Initialization

    protected override void OnEnable()
    {
      base.OnEnable();

      // Ensures the list exists for a newly created state before any callback reads actions.Count.
      if (actions == null)
      {
        actions = new List<SerializedAction>();
      }
    }

    #endregion

    #region Destroy Methods

    protected override void OnDestroy()
    {
      // Actions are destroyed before the base teardown runs.
      DestroyAllActions();
      base.OnDestroy();
    }

    private void DestroyAllActions()
    {
      int i = actions.Count;
      while (--i >= 0)
      {
        SerializedAction action = actions[i];
        Destroy(action);
      }
    }

    #endregion

    #region Action Get Methods

    public IAction GetAction(int i)
    {
      // Out-of-range indices, including negatives, return null instead of throwing.
      if (i < 0 || i >= NumActions)
      {
        return null;
      }

      return actions[i];
    }

    public T FindAction<T>() where T : class, IAction
    {
      // Returns the first action in list order that is a T, or null when none is.
      return actions.Find(x => x is T) as T;
    }

    public bool HasAction<T>() where T : IAction
    {
      return actions.Exists(x => x is T);
    }

    #endregion

    #region State Callback Methods

    /// <summary>
    /// Enter order is actions before transitions; null or disabled actions are skipped, but every
    /// transition is notified. Counts are read once before each loop.
    /// </summary>
    public virtual void OnEnter()
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnStateEnter();
        }
      }

      int transitionCount = transitions.Count;
      for (int i = 0; i < transitionCount; ++i)
      {
        ITransition transition = transitions[i];
        transition.OnStateEntered();
      }
    }

    public virtual void OnExit()
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnStateExit();
        }
      }

      for (int i = 0; i < transitions.Count; ++i)
      {
        ITransition transition = transitions[i];
        transition.OnStateExit();
      }
    }

    public virtual void OnUpdate()
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnStateUpdated();
        }
      }

      int transitionCount = transitions.Count;
      for (int i = 0; i < transitionCount; ++i)
      {
        ITransition transition = transitions[i];
        transition.OnStateUpdated();
      }
    }

    /// <summary>
    /// Late update, fixed update and IK reach only actions; transitions are not notified for these.
    /// </summary>
    public virtual void OnLateUpdate()
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnStateLateUpdated();
        }
      }
    }

    public virtual void OnFixedUpdate()
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnStateFixedUpdated();
        }
      }
    }

    public virtual void OnAnimatorIK(int layer)
    {
      int actionCount = actions.Count;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action != null && action.Enabled)
        {
          actions[i].OnAnimatorIK(layer);
        }
      }
    }

    #endregion

    #region Cloning Methods

    public override UnityEngine.Object Instantiate(elbeRo.Graphs.IGraph parent, UnityEngine.HideFlags hideFlags = HideFlags.NotEditable | HideFlags.HideAndDontSave) 
    {
      // The base call clones the node itself; the clone's actions list is then overwritten slot by
      // slot, so it must be at least as long as this state's list.
      SerializedState clonedState = (SerializedState)base.Instantiate (parent, hideFlags);
      InstantiateActions(clonedState, hideFlags);
      return clonedState;
    }

    private void InstantiateActions(SerializedState clonedState, UnityEngine.HideFlags hideFlags = HideFlags.NotEditable | HideFlags.HideAndDontSave)
    {
      int actionCount = NumActions;
      for (int i = 0; i < actionCount; ++i)
      {
        // A missing action is logged and its slot is skipped.
        if (!actions [i])
        {
          Debug.LogError ("Trying to instantiate a empty action at index " + i + " : " + UniqueName);
          continue;
        }

        // Each copy is parented to the cloned state with the same hideFlags and keeps its original
        // index.
        clonedState.actions[i] = (SerializedAction)actions[i].Instantiate (clonedState, hideFlags);
      }
    }
    #endregion

    #region IsUsingParameter Methods

    /// <summary>
    /// Lets every action and then every transition append its own parameter fields to the list;
    /// entries are not de-duplicated here.
    /// </summary>
    public virtual void CollectObjectsUsingParameters(IList<AbstractParameter> list)
    {
      int actionCount = NumActions;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        action.CollectObjectsUsingParameters(list);
      }

      for (int i = 0; i < transitions.Count; ++i)
      {
        SerializedTransition transition = transitions[i];
        transition.CollectObjectsUsingParameters(list);
      }
    }

    public virtual void CollectObjectsUsingParameter(string name, IList<UnityEngine.Object> list)
    {
      // Actions and transitions using the parameter are both collected.
      int actionCount = NumActions;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action.IsUsingParameter(name))
        {
          list.Add(action);
        }
      }

      int transitionCount = transitions.Count;
      for (int i = 0; i < transitionCount; ++i)
      {
        SerializedTransition transition = transitions[i];
        if (transition.IsUsingParameter(name))
        {
          list.Add(transition);
        }
      }
    }

    /// <summary>
    /// Stops at the first match, checking actions before transitions, and returns false for a state
    /// with neither.
    /// </summary>
    public virtual bool IsUsingParameter(string name)
    {
      int actionCount = NumActions;
      for (int i = 0; i < actionCount; ++i)
      {
        SerializedAction action = actions[i];
        if (action.IsUsingParameter(name))
        {
          return true;
        }
      }

      int transitionCount = transitions.Count;
      for (int i = 0; i < transitionCount; ++i)
      {
        var transition = transitions[i];
        if (transition.IsUsingParameter(name))
        {
          return true;
        }
      }

      return false;
    }

    #endregion
  }
}
