/*
 * A graph of nodes that can nest sub-graphs, with a parent, a root, a default node, and direct and
 * recursive listings of nodes and graphs. Nodes and graphs are found by name, guid, guid hash or
 * index, transitions can be gathered per source graph, and nodes can be ordered breadth first into
 * a caller queue.
 */
using System;

namespace elbeRo.Graphs
{
	/// <summary>
	/// interface contract for a graph
	/// </summary>
	public interface IGraph : ITaggedGraphObject
	{
		INode DefaultNode
		{
			get;
			set;
		}
		string UniqueName	
		{
			get;
			set;
		}
		int NodeCount
		{
			get;
		}
		System.Collections.Generic.IEnumerable<INode> Nodes
		{
			get;
		}
		System.Collections.Generic.List<INode> NodesRecursive
		{
			get;
		}
		IGraph Parent
		{
			get;
		}
		IGraph Root
		{
			get;
		}
		System.Collections.Generic.IEnumerable<IGraph> Graphs
		{
			get;
		}
		System.Collections.Generic.List<IGraph> GraphsRecursive
		{
			get;
		}
		INode FindNodeByName(string uniqueName);
		INode FindNode(string guid);
		INode FindNode(int guidHash);
		IGraph FindGraph(string guid);
		IGraph GetGraph (int index);
		INode GetNode (int index);
		INode GetFirstValidNode ();
		IGraph FindParent(IGraph graph);
		void GetGraphTransitions(System.Collections.Generic.IList<ITransition> transitions, IGraph sourcGraph);
		/// <summary>
		/// Both defaults mark clones DontSave, HideInHierarchy and NotEditable, so copies are not
		/// saved with the scene, not listed in the hierarchy and not editable in the inspector
		/// unless other flags are passed.
		/// </summary>
		UnityEngine.Object Instantiate(UnityEngine.HideFlags hideFlags=UnityEngine.HideFlags.DontSave | UnityEngine.HideFlags.HideInHierarchy | UnityEngine.HideFlags.NotEditable);		void InstantiateTransitions (IGraph target, UnityEngine.HideFlags  hideFlags=UnityEngine.HideFlags.DontSave | UnityEngine.HideFlags.HideInHierarchy | UnityEngine.HideFlags.NotEditable);
		void GetOrderedNodesBreadthFirst(System.Collections.Generic.Queue<INode> result, INode startNode);
	}
}
