/*
 * A view part that renders story nodes for an IStoryRuntimeView. It is set up with Initialize and
 * torn down with Shutdown, shown and hidden with optional completion callbacks or hidden at once,
 * and receives enter, update and exit calls for nodes; IsValidForNode tells whether it handles a
 * given node.
 */
using System;

using elbeRo.Database;
using StoryTime.StoryStateMachine.Nodes;

namespace StoryTime.StoryStateMachine.View
{
	public interface IStoryRuntimeNodeView
	{
		bool IsVisible
		{
			get;
		}
		IStoryNode Node
		{
			get;
		}
		IStoryRuntimeView RuntimeView
		{
			get;
		}
		void Show(System.Action onCompleted=null);
		void Hide(System.Action onComplete=null);
		void HideImmediately();
		/// <summary>
		/// onCompleted has no default here, so every caller must pass a callback or null
		/// explicitly, while the exit variant makes it optional.
		/// </summary>
		void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, System.Action onCompleted);
		void OnStoryNodeExit(IStoryNode node, IStoryNode nextNode, System.Action onCompleted=null);
		void OnStoryNodeUpdate(IStoryNode node);
		bool IsValidForNode(IStoryNode node);
		void Initialize(IStoryRuntimeView runtimeView);
		void Shutdown();
	}
}
