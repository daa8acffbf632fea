/*
 * View-side receiver of the character add, remove and update notifications from the story runtime.
 */
using System;
using StoryTime.StoryStateMachine.View;

namespace GarneNia.StorySystem.Views
{
	public interface ICharacterView : IStoryRuntimeNodeView
	{
		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		void OnCharacterAdded(ICharacterViewRecord characterViewRecord);
		/// <summary>
		/// Because of the optional onComplete parameter, which defaults to null, this method cannot
		/// bind directly to an Action&lt;ICharacterViewRecord&gt; method group.
		/// </summary>
		void OnCharacterRemoved(ICharacterViewRecord characterViewRecord, Action onComplete = null);
		void OnCharacterUpdated(ICharacterViewRecord characterViewRecord);
	}
}
