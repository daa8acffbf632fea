/*
 * A guid-identified edge between nodes that also names its source and destination graphs and the
 * slots it leaves and enters. It carries Mute and Solo flags and a name with its hash, and has
 * Validate, a next-node lookup, an OnTransitioned hook and cloning from a source graph into a
 * cloned graph.
 */
using System;

namespace elbeRo.Graphs
{
	public interface ITransition : IGraphObject
	{
		INode Source
		{
			get;
		}
		INode Destination
		{
			get;
		}
		IGraph SourceGraph
		{
			get;
		}
		IGraph DestinationGraph
		{
			get;
		}
		string FromSlot
		{
			get;
		}
		string ToSlot
		{
			get;
		}
		string UniqueName
		{
			get;
		}
		int UniqueNameHash
		{
			get;
		}
		bool Mute
		{
			get;
		}
		bool Solo
		{
			get;
		}
		bool Validate();
		INode GetNextNode();
		void OnTransitioned();
		UnityEngine.Object Instantiate(IGraph sourceGraph, IGraph clonedGraph, UnityEngine.HideFlags  hideFlags=UnityEngine.HideFlags.DontSave | UnityEngine.HideFlags.HideInHierarchy | UnityEngine.HideFlags.NotEditable);
	}
}
