/*
 * Holds one level of a state graph (its own nodes, nested sub-graphs, and the entry and any-state
 * transitions) and answers lookups, paths and orderings over the whole tree below it. Most
 * searches walk NodesRecursive or GraphsRecursive, which rebuild fresh lists on every call.
 * Controller comes down the parent chain, so only the root's controller field is read. Cloning
 * takes two passes: Instantiate clones nodes and sub-graphs first, then the root alone calls
 * InstantiateTransitions, so each transition clone can find its endpoints by Guid in the finished
 * tree.
 */
using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.Graphs.Astar;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A serialized graph of states: its nodes, its sub-graphs, the node it starts at, and the entry
	/// and any-state transitions. The root graph belongs to a controller.
	/// </summary>
	public class SerializedStateMachine : AbstractGraphObject, IStateMachine
	{
		/// <summary>
		/// Read by Controller only on the root, since a graph with a parent defers to it;
		/// Instantiate still sets it on every cloned level.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private StateMachineController controller;

		[SerializeField]
		[HideInInspector]
		private SerializedStateMachine parent;

		[SerializeField]
		private string tag = "Untagged";

		[SerializeField]
		[HideInInspector]
		private SerializedNode defaultNode;

		/// <summary>
		/// Only this graph's own nodes; sub-graph nodes are reached through NodesRecursive. Cloning
		/// pairs entries by index, so clone.nodes[i] comes from nodes[i].
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private List<SerializedNode> nodes;

		[SerializeField]
		[HideInInspector]
		private List<SerializedStateMachine> graphs;

		[SerializeField]
		[HideInInspector]
		private List<SerializedTransition> entryTransitions;

		[SerializeField]
		[HideInInspector]
		private List<SerializedTransition> anyStateTransitions;

		public override IGraphController Controller
		{
			get { return parent != null ? parent.Controller : controller; }
		}

		public string Tag
		{
			get { return tag; }
			set { tag = value; }
		}

		public INode DefaultNode
		{
			get { return defaultNode; }
			set { defaultNode = value as SerializedNode; }
		}

		public IState DefaultState
		{
			get { return DefaultNode as IState; }
		}

		public string UniqueName
		{
			get { return name; }
			set { name = value; }
		}

		public int NodeCount
		{
			get { return nodes.Count; }
		}

		public IEnumerable<INode> Nodes
		{
			get { return nodes.ConvertAll<INode>(n => n); }
		}

		public List<INode> NodesRecursive
		{
			get
			{
				// Own nodes come first, then each sub-graph's nodes depth first: nodes [A] with
				// sub-graphs G1 [B, holding G3 [D]] and G2 [C] gives A, B, D, C.
				List<INode> result = nodes.ConvertAll<INode>(n => n);
				foreach (SerializedStateMachine graph in graphs)
				{
					result.AddRange(graph.NodesRecursive);
				}
				return result;
			}
		}

		public IGraph Parent
		{
			get { return parent; }
		}

		public IGraph Root
		{
			get { return parent != null ? parent.Root : this; }
		}

		public IEnumerable<IGraph> Graphs
		{
			get { return graphs.ConvertAll<IGraph>(g => g); }
		}

		public List<IGraph> GraphsRecursive
		{
			get
			{
				// Pre-order over the sub-graphs, leaving this graph itself out, so a Guid search
				// here never matches the graph it is called on.
				List<IGraph> result = new List<IGraph>();
				foreach (SerializedStateMachine graph in graphs)
				{
					result.Add(graph);
					result.AddRange(graph.GraphsRecursive);
				}
				return result;
			}
		}

		public ITransition[] EntryTransitions
		{
			get { return entryTransitions.ToArray(); }
		}

		public ITransition[] AnyStateTransitions
		{
			get { return anyStateTransitions.ToArray(); }
		}

		public List<ITransition> AnyStateTransitionsRecursive
		{
			get
			{
				List<ITransition> result = new List<ITransition>(anyStateTransitions);
				foreach (SerializedStateMachine graph in graphs)
				{
					result.AddRange(graph.AnyStateTransitionsRecursive);
				}
				return result;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Once this runs every list is non-null, so the counts and loops elsewhere need no
			// null checks.
			nodes = nodes ?? new List<SerializedNode>();
			graphs = graphs ?? new List<SerializedStateMachine>();
			entryTransitions = entryTransitions ?? new List<SerializedTransition>();
			anyStateTransitions = anyStateTransitions ?? new List<SerializedTransition>();
		}

		/// <summary>
		/// Node lookups cover the sub-graphs too.
		/// </summary>
		public INode FindNode(string guid)
		{
			return NodesRecursive.Find(n => n.Guid == guid);
		}

		public INode FindNode(int guidHash)
		{
			return NodesRecursive.Find(n => n.GuidHash == guidHash);
		}

		public INode FindNodeByName(string uniqueName)
		{
			return NodesRecursive.Find(n => n.UniqueName == uniqueName);
		}

		public IState FindStateByName(string uniqueName)
		{
			return FindNodeByName(uniqueName) as IState;
		}

		public IState FindState(int uniqueNameHash)
		{
			// Every call hashes each node's UniqueName; the first hash match in NodesRecursive
			// order is cast, so a match that is not an IState gives null.
			return NodesRecursive.Find(n => GraphUtilities.StableHash(n.UniqueName) == uniqueNameHash) as IState;
		}

		public IGraph FindGraph(string guid)
		{
			return GraphsRecursive.Find(g => g.Guid == guid);
		}

		public IGraph GetGraph(int index)
		{
			return graphs[index];
		}

		public INode GetNode(int index)
		{
			return nodes[index];
		}

		/// <summary>
		/// The default node, else the destination of the first valid entry transition, else the
		/// first node.
		/// </summary>
		public INode GetFirstValidNode()
		{
			if (defaultNode != null)
			{
				return defaultNode;
			}
			// Reached only without a default node; if no entry transition yields a node, the first
			// own node is used, or null for an empty graph.
			INode entry = GraphUtilities.ValidateTransitions(entryTransitions);
			if (entry != null)
			{
				return entry;
			}
			return nodes.Count > 0 ? nodes[0] : null;
		}

		public IGraph FindParent(IGraph graph)
		{
			return graph != null ? graph.Parent : null;
		}

		public bool IsAnyStateTransition(ITransition transition)
		{
			return anyStateTransitions.Contains(transition as SerializedTransition);
		}

		public bool IsEntryTransition(ITransition transition)
		{
			return entryTransitions.Contains(transition as SerializedTransition);
		}

		public void GetGraphTransitions(IList<Graphs.ITransition> transitions, IGraph sourcGraph)
		{
			// Scans the nodes of the whole tree and keeps transitions whose SourceGraph is the
			// given graph; entry and any-state transitions are not held by nodes, so none are
			// collected.
			foreach (INode node in NodesRecursive)
			{
				for (int i = 0; i < node.NumTransitions; ++i)
				{
					Graphs.ITransition transition = node.GetTransitionAt(i);
					if (transition.SourceGraph == sourcGraph)
					{
						transitions.Add(transition);
					}
				}
			}
		}

		public void GetOrderedNodesBreadthFirst(Queue<INode> result, INode startNode)
		{
			// Result is appended to, not cleared; seen lets each node be enqueued once, so cycles
			// end. A transition into a graph contributes that graph's first valid node. A null
			// start adds nothing.
			Queue<INode> open = new Queue<INode>();
			HashSet<INode> seen = new HashSet<INode>();
			if (startNode != null)
			{
				open.Enqueue(startNode);
				seen.Add(startNode);
			}
			while (open.Count > 0)
			{
				INode node = open.Dequeue();
				result.Enqueue(node);
				foreach (INode next in ((IHasNeighbours<INode>)node).Neighbors)
				{
					if (seen.Add(next))
					{
						open.Enqueue(next);
					}
				}
			}
		}

		/// <summary>
		/// Fills result with a shortest path of nodes from one node to another (both included), or
		/// leaves it empty when there is none. Every transition costs the same, so the search is
		/// breadth first.
		/// </summary>
		public void GetPath(IList<INode> result, INode from, INode to)
		{
			if (from == null || to == null)
			{
				return;
			}
			// cameFrom is both the visited set and the back-pointer map; mapping from to null ends
			// the walk back.
			Dictionary<INode, INode> cameFrom = new Dictionary<INode, INode>();
			Queue<INode> open = new Queue<INode>();
			open.Enqueue(from);
			cameFrom[from] = null;
			while (open.Count > 0)
			{
				INode node = open.Dequeue();
				if (node == to)
				{
					List<INode> path = new List<INode>();
					// Inserting at the front puts the path in order. Example: A→B, A→C, B→D, C→D,
					// searching A to D: D is first reached from B, giving A, B, D.
					for (INode step = to; step != null; step = cameFrom[step])
					{
						path.Insert(0, step);
					}
					foreach (INode step in path)
					{
						result.Add(step);
					}
					return;
				}
				foreach (INode next in ((IHasNeighbours<INode>)node).Neighbors)
				{
					if (!cameFrom.ContainsKey(next))
					{
						cameFrom[next] = node;
						open.Enqueue(next);
					}
				}
			}
		}

		public Object Instantiate(HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			// Treats this graph as a root: no parent and its own controller field, so transitions
			// are rewired too.
			return Instantiate(controller, null, hideFlags);
		}

		/// <summary>
		/// Deep-clones the graph for a cloned controller: nodes (with their actions), sub-graphs, then,
		/// for the root, every transition rewired to the clones.
		/// </summary>
		internal SerializedStateMachine Instantiate(StateMachineController controller, SerializedStateMachine parent, HideFlags hideFlags)
		{
			// Object.Instantiate copies the fields, so the clone's lists still refer to this
			// graph's nodes, sub-graphs and transitions until replaced below.
			SerializedStateMachine clone = Object.Instantiate(this);
			clone.name = name;
			clone.hideFlags = hideFlags;
			clone.controller = controller;
			clone.parent = parent;
			for (int i = 0; i < nodes.Count; ++i)
			{
				clone.nodes[i] = (SerializedNode)nodes[i].Instantiate(clone, hideFlags);
			}
			for (int i = 0; i < graphs.Count; ++i)
			{
				clone.graphs[i] = graphs[i].Instantiate(controller, clone, hideFlags);
			}
			// Cloned nodes keep their Guid, so the default is found by Guid among this clone's own
			// nodes.
			clone.defaultNode = defaultNode != null ? clone.nodes.Find(n => n.Guid == defaultNode.Guid) : null;
			// Transition clones look endpoints up by Guid from the cloned root, so this waits
			// until every level exists; rewiring inside a sub-graph would miss siblings not yet
			// cloned.
			if (parent == null)
			{
				InstantiateTransitions(clone, hideFlags);
			}
			return clone;
		}

		public void InstantiateTransitions(IGraph target, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			// target must be the clone of this graph, with lists in matching index order; any
			// other IGraph type throws InvalidCastException.
			SerializedStateMachine clone = (SerializedStateMachine)target;
			for (int i = 0; i < nodes.Count; ++i)
			{
				nodes[i].InstantiateTransitions(clone.nodes[i], clone, hideFlags);
			}
			for (int i = 0; i < entryTransitions.Count; ++i)
			{
				// The template graph is passed as sourceGraph, but the transition resolves its
				// endpoints by Guid under clonedGraph.Root.
				clone.entryTransitions[i] = (SerializedTransition)entryTransitions[i].Instantiate(this, clone, hideFlags);
			}
			for (int i = 0; i < anyStateTransitions.Count; ++i)
			{
				clone.anyStateTransitions[i] = (SerializedTransition)anyStateTransitions[i].Instantiate(this, clone, hideFlags);
			}
			for (int i = 0; i < graphs.Count; ++i)
			{
				graphs[i].InstantiateTransitions(clone.graphs[i], hideFlags);
			}
		}
	}
}
