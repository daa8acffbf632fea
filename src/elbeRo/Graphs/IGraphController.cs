/*
 * An id-identified asset that owns a graph and a name, can be cloned with HideFlags that default
 * to hidden, unsaved and non-editable, and collects nodes matching a predicate into a caller list.
 */
using elbeRo.Database;

using UnityEngine;

namespace elbeRo.Graphs
{
	public interface IGraphController : IIdAsset
	{
		IGraph Graph
		{
			get;
		}
		string Name
		{
			get;
		}
		IGraphController Instantiate(HideFlags hideFlags=HideFlags.DontSave | HideFlags.HideInHierarchy | HideFlags.NotEditable);
		void FindAllNodes(System.Collections.Generic.IList<INode> result, System.Predicate<INode> predicate);
	}
}
