using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// An action sub-asset of a state; the state calls its hooks only while it is enabled.
	/// </summary>
	public abstract class SerializedAction : AbstractGraphObject, IAction
	{
		[SerializeField]
		[HideInInspector]
		protected SerializedState parent;

		[SerializeField]
		private bool enabled = true;

		public IState Parent
		{
			get { return parent; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		public override IGraphController Controller
		{
			get { return parent != null ? parent.Controller : null; }
		}

		public virtual void OnStateEnter()
		{
		}

		public virtual void OnStateExit()
		{
		}

		public virtual void OnStateUpdated()
		{
		}

		public virtual void OnStateLateUpdated()
		{
		}

		public virtual void OnStateFixedUpdated()
		{
		}

		public virtual void OnAnimatorIK(int layer)
		{
		}

		public virtual void OnAnimatorMove()
		{
		}

		/// <summary>
		/// The clone belongs to the given state and its parameter fields are bound to that state's
		/// controller's parameters of the same name.
		/// </summary>
		public Object Instantiate(SerializedState parent, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			SerializedAction clone = Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			clone.parent = parent;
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
