using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine.Conditions
{
	/// <summary>
	/// A condition sub-asset of a transition or a choice; the owner asks it only while it is enabled.
	/// </summary>
	public abstract class SerializedCondition : AbstractGraphObject, ICondition
	{
		[SerializeField]
		[HideInInspector]
		private AbstractGraphObject parent;

		[SerializeField]
		private bool enabled = true;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public override IGraphController Controller
		{
			get { return parent != null ? parent.Controller : null; }
		}

		public virtual bool Validate()
		{
			return true;
		}

		public virtual void OnStateEntered()
		{
		}

		public virtual void OnStateUpdated()
		{
		}

		public virtual void OnStateExit()
		{
		}

		public virtual void OnTransitioned()
		{
		}

		/// <summary>
		/// The clone belongs to the given owner and reads the owner's controller's parameters.
		/// </summary>
		public Object Instantiate(IConditionalObject parent, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			SerializedCondition clone = Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			clone.parent = parent as AbstractGraphObject;
			StateMachineUtils.RebindParameters(clone, parent.Controller as IStateMachineController);
			return clone;
		}

		public void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			StateMachineUtils.CollectParameters(this, list);
		}

		public bool IsUsingParameter(string name)
		{
			return StateMachineUtils.IsUsingParameter(this, name);
		}
	}
}
