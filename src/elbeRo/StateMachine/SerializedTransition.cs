/*
 * Links a source node, or its owning graph when there is no source node, to a destination node or
 * graph, and gates itself on a list of condition sub-assets. Validate and the state hooks visit
 * only conditions that are non-null and enabled. GetNextNode resolves a graph destination through
 * that graph's GetFirstValidNode. Instantiate rebuilds every reference by Guid against the cloned
 * root, so it must run after all nodes and sub-graphs of the clone exist, and it gives the clone
 * its own condition clones.
 */
using System;
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A transition of a serialized graph: from a node (or, for entry and any-state transitions, from
	/// its graph) to a node or a graph, taken when all its enabled conditions validate.
	/// </summary>
	public class SerializedTransition : AbstractGraphObject, ITransition
	{
		/// <summary>
		/// The owning graph of a transition without a source node; SourceGraph falls back to it.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected SerializedStateMachine graph;

		[SerializeField]
		[HideInInspector]
		protected SerializedNode source;

		[SerializeField]
		[HideInInspector]
		protected SerializedNode destination;

		/// <summary>
		/// When set it wins in DestinationGraph, yet GetNextNode still prefers destination if both
		/// are set.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		protected SerializedStateMachine destinationGraph;

		[SerializeField]
		private string fromSlot = "Out";

		[SerializeField]
		private string toSlot = "In";

		/// <summary>
		/// Exposed through Mute and Solo; nothing in this class reads them.
		/// </summary>
		[SerializeField]
		private bool mute;

		[SerializeField]
		private bool solo;

		[SerializeField]
		private bool isExit;

		[SerializeField]
		[HideInInspector]
		protected List<SerializedCondition> conditions;

		public INode Source
		{
			get { return source; }
		}

		public INode Destination
		{
			get { return destination; }
		}

		public IGraph SourceGraph
		{
			// Controller and the entry and any-state checks all go through this; a transition with
			// neither source nor graph has no controller.
			get { return source != null ? source.Parent : graph; }
		}

		public IGraph DestinationGraph
		{
			get { return destinationGraph != null ? destinationGraph : (destination != null ? destination.Parent : null); }
		}

		public override IGraphController Controller
		{
			get { return SourceGraph != null ? SourceGraph.Controller : null; }
		}

		public string FromSlot
		{
			get { return fromSlot; }
		}

		public string ToSlot
		{
			get { return toSlot; }
		}

		public string UniqueName
		{
			get { return name; }
		}

		public int UniqueNameHash
		{
			get { return GraphUtilities.StableHash(name); }
		}

		public bool Mute
		{
			get { return mute; }
		}

		public bool Solo
		{
			get { return solo; }
		}

		public bool IsExit
		{
			get { return isExit; }
		}

		public bool IsEntryTransition
		{
			// A membership test, not a stored flag: true only while the source graph's entry list
			// holds this exact object.
			get { return SourceGraph is IStateMachine && ((IStateMachine)SourceGraph).IsEntryTransition(this); }
		}

		public bool IsAnyStateTransition
		{
			get { return SourceGraph is IStateMachine && ((IStateMachine)SourceGraph).IsAnyStateTransition(this); }
		}

		public int NumConditions
		{
			get { return conditions.Count; }
		}

		public virtual Type[] ConditionTypes
		{
			get { return new Type[] { typeof(ICondition) }; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			if (conditions == null)
			{
				conditions = new List<SerializedCondition>();
			}
		}

		/// <summary>
		/// True when every enabled condition validates; no conditions means true.
		/// </summary>
		public virtual bool Validate()
		{
			// Stops at the first failure, so later conditions are not asked. Example: [null,
			// disabled C1 that would fail, C2 passing] gives true; an empty list gives true.
			for (int i = 0; i < conditions.Count; ++i)
			{
				SerializedCondition condition = conditions[i];
				if (condition != null && condition.Enabled && !condition.Validate())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The destination node, or the first valid node of the destination graph.
		/// </summary>
		public INode GetNextNode()
		{
			if (destination != null)
			{
				return destination;
			}
			// Can still be null when that graph has no default node, no valid entry transition and
			// no nodes.
			return destinationGraph != null ? destinationGraph.GetFirstValidNode() : null;
		}

		public virtual void OnStateEntered()
		{
			ForEachCondition(c => c.OnStateEntered());
		}

		public virtual void OnStateUpdated()
		{
			ForEachCondition(c => c.OnStateUpdated());
		}

		public virtual void OnStateExit()
		{
			ForEachCondition(c => c.OnStateExit());
		}

		public virtual void OnTransitioned()
		{
			ForEachCondition(c => c.OnTransitioned());
		}

		private void ForEachCondition(Action<SerializedCondition> call)
		{
			for (int i = 0; i < conditions.Count; ++i)
			{
				if (conditions[i] != null && conditions[i].Enabled)
				{
					call(conditions[i]);
				}
			}
		}

		/// <summary>
		/// The clone points at the cloned graph's nodes and graphs of the same Guid and owns clones
		/// of the conditions.
		/// </summary>
		public UnityEngine.Object Instantiate(IGraph sourceGraph, IGraph clonedGraph, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			// Lookups start at the cloned root so endpoints in any sub-graph are found; a Guid
			// absent from that tree leaves the field null.
			IGraph root = clonedGraph.Root;
			SerializedTransition clone = UnityEngine.Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			clone.graph = graph != null ? FindGraph(root, graph.Guid) : null;
			clone.source = source != null ? root.FindNode(source.Guid) as SerializedNode : null;
			clone.destination = destination != null ? root.FindNode(destination.Guid) as SerializedNode : null;
			clone.destinationGraph = destinationGraph != null ? FindGraph(root, destinationGraph.Guid) : null;
			for (int i = 0; i < conditions.Count; ++i)
			{
				if (conditions[i] != null)
				{
					// The condition clone takes this clone as parent, so its Controller comes
					// through this clone's SourceGraph.
					clone.conditions[i] = (SerializedCondition)conditions[i].Instantiate(clone, hideFlags);
				}
			}
			return clone;
		}

		private static SerializedStateMachine FindGraph(IGraph root, string guid)
		{
			// GraphsRecursive leaves the root out, so the root's own Guid is checked first.
			return (root.Guid == guid ? root : root.FindGraph(guid)) as SerializedStateMachine;
		}

		public void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			// The transition's own parameter fields are collected before those of each condition.
			StateMachineUtils.CollectParameters(this, list);
			for (int i = 0; i < conditions.Count; ++i)
			{
				if (conditions[i] != null)
				{
					conditions[i].CollectObjectsUsingParameters(list);
				}
			}
		}

		public bool IsUsingParameter(string name)
		{
			return StateMachineUtils.IsUsingParameter(this, name) || conditions.Exists(c => c != null && c.IsUsingParameter(name));
		}
	}
}
