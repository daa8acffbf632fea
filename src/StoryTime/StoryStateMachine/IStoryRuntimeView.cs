/*
 * A scene object that displays a running story: Show takes the runtime, Close takes an optional
 * callback and CloseImmediately takes none. It exposes the current story, current node, a pending
 * flag, its Transform and world position, and raises events for opening, closing and background
 * clicks.
 */
using StoryTime.StoryStateMachine.Nodes;

using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public interface IStoryRuntimeView
	{
		/// <summary>
		/// Each event passes the view itself, so one handler can serve several views and tell them
		/// apart.
		/// </summary>
		event System.Action<IStoryRuntimeView> OnBackgroundClicked;
		event System.Action<IStoryRuntimeView> OnOpened;
		event System.Action<IStoryRuntimeView> OnClosed;
		string Name
		{
			get;
		}
		IStoryController CurrentStoryInstance
		{
			get;
		}
		IStoryNode CurrentStoryState
		{
			get;
		}
		bool IsPending
		{
			get;
		}
		IStoryRuntime Runtime
		{
			get;
		}
		Transform Transform
		{
			get; 
		}
		Vector3 WorldPosition
		{
			get; 
		}
		void Show(IStoryRuntime storyRuntime, System.Action onOpened=null);
		void Close(System.Action onClosed=null);
		void CloseImmediately();
	}
}
