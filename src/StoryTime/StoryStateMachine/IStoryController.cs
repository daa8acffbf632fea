/*
 * A state machine controller for one story, with a view name, a localized name and attached
 * behaviours that can be queried by type, singly or as a list.
 */
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{
	public interface IStoryController : IStateMachineController
	{
		string StoryViewName
		{
			get;
		}
		string GetLocalizedName();
		T GetBehaviour<T>() where T : class, IStoryControllerBehaviour;
		IStoryControllerBehaviour GetBehaviour(System.Type type);
		/// <summary>
		/// The list overloads fill a list the caller supplies instead of returning one, so a single
		/// list can be reused across calls.
		/// </summary>
		void GetBehaviours<T>(System.Collections.Generic.IList<T> results) where T : class, IStoryControllerBehaviour;
		void GetBehaviours(System.Collections.Generic.IList<IStoryControllerBehaviour> results, System.Type type);
		IStoryControllerBehaviour[] GetBehaviours ();
		int GetBehaviourCount();
	}
}
