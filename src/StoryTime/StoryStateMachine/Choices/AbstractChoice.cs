/*
 * A selectable option inside a choice node, guarded by a list of conditions. Validate asks the
 * enabled conditions whether the choice is available. ValidateTransitions checks that the parent
 * node has transitions named after this choice. Controller and state machine are forwarded from
 * the parent node. Instantiate clones the choice and its conditions under a new parent, keeping
 * the name so transition lookups by UniqueName still match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Graphs;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.AssetVerifier;
using elbeRo.Pooling;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
namespace StoryTime.StoryStateMachine.Choices {
  public abstract class AbstractChoice: AbstractGraphObject, IChoice{
    [SerializeField]
    [VerifyNotNull]
    [HideInInspector]
    private StoryTime.StoryStateMachine.Nodes.ChoiceNode parent;

    /// <summary>
    /// Each condition belongs to this choice; Instantiate replaces them with instances owned by the
    /// clone.
    /// </summary>
    [SerializeField]
    [VerifyContiguous]
    [HideInInspector]
    private List<SerializedCondition> conditions;

    public StoryTime.StoryStateMachine.Nodes.IChoiceNode Parent{
      get{
        return parent;
      }
    }

    public override IGraphController Controller {
      get { 
        return Parent.Controller;
      }
    }

    public  elbeRo.StateMachine.IStateMachine ParentStateMachine{
      get{
        return Parent.ParentStateMachine;
      }
    }

    public string UniqueName{
      get{
        return name;
      }
    }

    /// <summary>
    /// A new array is built on every read.
    /// </summary>
    public System.Type[] ConditionTypes{
      get{
        return new System.Type[]{
          typeof(ICondition)
          , typeof(IStoryCondition)
        };
      }
    }

    public int NumConditions{
      get{
        return conditions.Count;
      }
    }

    /// <summary>
    /// Base setup runs first, then a missing conditions list is created before the object is hidden
    /// from the hierarchy.
    /// </summary>
    protected override void OnEnable(){
      base.OnEnable();

      if (conditions == null){        
        conditions = new List<SerializedCondition>();
      }

      hideFlags = HideFlags.HideInHierarchy;      
    }

    /// <summary>
    /// An empty list passes. Disabled conditions are skipped, and the first enabled failure returns
    /// false: for enabled-pass, disabled-fail, enabled-fail it stops at the third.
    /// </summary>
    public bool Validate() {
      for (int i = 0, imax = conditions.Count; i < imax; ++i) {
        SerializedCondition condition = conditions[i];
        if (condition.Enabled && !condition.Validate()) {
          return false;
        }
      }

      return true;
    }      

    public virtual void OnSelected(){}    

    public abstract void OnCreated();
  

    public Object Instantiate(
      StoryTime.StoryStateMachine.Nodes.ChoiceNode targetParent
      , HideFlags hideFlags = HideFlags.HideAndDontSave
    ) {
      AbstractChoice instance = Object.Instantiate(this);
      // Restores the original name, since Unity appends a clone suffix and transitions are found
      // by this name.
      instance.name = name;
      instance.hideFlags = hideFlags;
      instance.parent = targetParent;
      
      // Each slot in the clone's list gets the condition's own instance with the clone as owner
      // and the same flags.
      for (int i = 0, imax = conditions.Count; i < imax; ++i) {
        instance.conditions[i] = conditions[i].Instantiate(instance, hideFlags) as SerializedCondition;
      }
      return instance;
    }

    /// <summary>
    /// Appends to the caller's list without clearing it.
    /// </summary>
    public void CollectObjectsUsingParameters(IList<AbstractParameter> list){
      for (int conditionIdx = 0, conditionCnt = NumConditions; conditionIdx < conditionCnt; ++conditionIdx) {
        SerializedCondition condition = conditions[conditionIdx];
        condition.CollectObjectsUsingParameters(list);
      }
    }

    /// <summary>
    /// The name parameter is a parameter's name, not this object's name, which it hides here.
    /// </summary>
    public bool IsUsingParameter(string name){
      for (int conditionIdx = 0, conditionCnt = NumConditions; conditionIdx < conditionCnt; ++conditionIdx) {
        SerializedCondition condition = conditions[conditionIdx];
        if (condition.IsUsingParameter(name)){
          return true;
        }
      }

      return false;
    }

    public bool ValidateTransitions(){
      // The pooled list goes back when the using block ends, after the count has been read.
      using(CachedList<elbeRo.Graphs.ITransition> transitions = CachedList<elbeRo.Graphs.ITransition>.Get()){
        Parent.GetTransitions(transitions, UniqueName);
        return transitions.Count > 0;
      }
    }
  }
} 
