using System.Collections.Generic;
using elbeRo.Graphs;
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{
	/// <summary>
	/// The root graph of a story.
	/// </summary>
	public interface IStory : IStateMachine
	{
		/// <summary>
		/// Fills result with a shortest path of nodes from one node to another, both included
		/// (empty when there is none), following the nodes' neighbours.
		/// </summary>
		void GetPath(IList<INode> result, INode from, INode to);
	}
}
