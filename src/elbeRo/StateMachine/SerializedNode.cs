using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.Graphs.Astar;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A node of a serialized graph: its parent graph, its tag and its outgoing transitions.
	/// </summary>
	public abstract class SerializedNode : AbstractGraphObject, INode, IHasNeighbours<INode>
	{
		[SerializeField]
		[HideInInspector]
		protected SerializedStateMachine parent;

		[SerializeField]
		private string tag = "Untagged";

		[SerializeField]
		[HideInInspector]
		protected List<SerializedTransition> transitions;

		public IGraph Parent
		{
			get { return parent; }
		}

		public override IGraphController Controller
		{
			get { return parent != null ? parent.Controller : null; }
		}

		public string UniqueName
		{
			get { return name; }
		}

		public string Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public int NumTransitions
		{
			get { return transitions.Count; }
		}

		IEnumerable<INode> IHasNeighbours<INode>.Neighbors
		{
			get
			{
				for (int i = 0; i < transitions.Count; ++i)
				{
					INode next = transitions[i] != null ? transitions[i].GetNextNode() : null;
					if (next != null)
					{
						yield return next;
					}
				}
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			if (transitions == null)
			{
				transitions = new List<SerializedTransition>();
			}
		}

		protected virtual void OnDestroy()
		{
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		/// <summary>
		/// The destination of the first unmuted transition that validates (solo ones first), or null.
		/// </summary>
		public virtual INode GetNextNode()
		{
			return GraphUtilities.ValidateTransitions(transitions);
		}

		public bool HasTransitionToNode(INode node)
		{
			return transitions.Exists(t => t != null && t.Destination == node);
		}

		public void GetTransitionsToNode(IList<Graphs.ITransition> result, INode destinationNode)
		{
			foreach (SerializedTransition transition in transitions)
			{
				if (transition != null && transition.Destination == destinationNode)
				{
					result.Add(transition);
				}
			}
		}

		public void GetTransitionsToGraph(IList<Graphs.ITransition> result, IGraph destinationGraph)
		{
			foreach (SerializedTransition transition in transitions)
			{
				if (transition != null && transition.DestinationGraph == destinationGraph)
				{
					result.Add(transition);
				}
			}
		}

		public void GetTransitions(IList<Graphs.ITransition> result, string slotName = null)
		{
			foreach (SerializedTransition transition in transitions)
			{
				if (transition != null && (slotName == null || transition.FromSlot == slotName))
				{
					result.Add(transition);
				}
			}
		}

		public Graphs.ITransition GetTransitionAt(int index)
		{
			return transitions[index];
		}

		/// <summary>
		/// The clone keeps the name (its UniqueName) and Guid and belongs to the new parent; its
		/// transitions still point at the template until the graph rewires them.
		/// </summary>
		public virtual Object Instantiate(IGraph parent, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			SerializedNode clone = Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			clone.parent = parent as SerializedStateMachine;
			return clone;
		}

		/// <summary>
		/// Gives the cloned node clones of this node's transitions, wired to the cloned graph.
		/// </summary>
		internal void InstantiateTransitions(SerializedNode clone, IGraph clonedGraph, HideFlags hideFlags)
		{
			for (int i = 0; i < transitions.Count; ++i)
			{
				if (transitions[i] != null)
				{
					clone.transitions[i] = (SerializedTransition)transitions[i].Instantiate(parent, clonedGraph, hideFlags);
				}
			}
		}
	}
}
