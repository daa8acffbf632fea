/*
 * The live run of a story, linking its controller, record and current view. Views open and close
 * with optional completion callbacks, and SelectChoice and StoryNodeFinished sit beside events of
 * matching shape, each passing the runtime itself first.
 */
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{
	public interface IStoryRuntime : IStateMachineRuntime
	{
		event System.Action<IStoryRuntime, IChoice> OnChoiceSelected;
		event System.Action<IStoryRuntime, IStoryNode> OnStoryNodeFinished;
		IStoryController StoryController
		{
			get;
		}
		IStoryRuntimeView View
		{
			get;
		}
		IStoryRecord Record
		{
			get;
		}
		/// <summary>
		/// onOpened and onClosed default to null, so a caller that needs no completion notice may
		/// leave them out.
		/// </summary>
		void OpenView(IStoryRuntimeView view, System.Action onOpened=null);
		void CloseView(IStoryRuntimeView view, System.Action onClosed=null);
		void SelectChoice(IChoice choice);
		void StoryNodeFinished(IStoryNode storyNode);
	}
}
