/*
 * A tagged node inside a graph. It knows its parent graph and unique name, counts its transitions
 * and gets one by index, and lists them into a caller list: all of them, those from a named slot,
 * or those leading to a given node or graph. It can pick a next node, compare tags and clone
 * itself under a new parent.
 */
using System;

namespace elbeRo.Graphs
{
	/// <summary>
	/// INode.
	/// </summary>
	public interface INode : ITaggedGraphObject
	{
		IGraph Parent
		{
			get;
		}
		string UniqueName
		{
			get;
		}
		int NumTransitions
		{
			get;
		}
		INode GetNextNode();
		bool HasTransitionToNode(INode node);
		void GetTransitionsToNode(System.Collections.Generic.IList<ITransition> result, INode destinationNode);
		void GetTransitionsToGraph(System.Collections.Generic.IList<ITransition> result, IGraph destinationGraph);
		void GetTransitions(System.Collections.Generic.IList<ITransition> result, string slotName=null);
		ITransition GetTransitionAt(int index);
		UnityEngine.Object Instantiate(IGraph parent, UnityEngine.HideFlags  hideFlags=UnityEngine.HideFlags.DontSave | UnityEngine.HideFlags.HideInHierarchy | UnityEngine.HideFlags.NotEditable);
		bool CompareTag(string tag);
	}
}
