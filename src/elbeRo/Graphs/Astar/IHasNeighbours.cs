/*
 * Internal contract for A* graph nodes that expose their neighbours as an enumerable of N.
 */
using System.Collections.Generic;

namespace elbeRo.Graphs.Astar
{
	internal interface IHasNeighbours<N>
	{
		IEnumerable<N> Neighbors
		{
			get;
		}
	}
}
