/*
 * Live story runtime extending StoryTime's IStoryRuntime. It holds the characters in view, the
 * background and the timing values of a timed choice. AddOrUpdateCharacterToView,
 * RemoveCharacterFromView and RemoveAllCharactersFromView change the set of characters in view.
 * The three character events carry an ICharacterViewRecord, the same argument the ICharacterView
 * handlers of the same names take, and NumCharacters with GetCharacterAt gives access by index.
 */
using System;
using System.Collections.Generic;
using elbeRo.StateMachine;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.Choices;
using GarneNia.Character;
using GarneNia.Rendering;

namespace GarneNia.StorySystem
{
	public interface IStoryRuntime : StoryTime.StoryStateMachine.IStoryRuntime
	{
		//--------------------------------------------------------------------------
		//		EVENTS
		//--------------------------------------------------------------------------

		event Action<ICharacterViewRecord> OnCharacterAdded;
		/// <summary>
		/// ICharacterView.OnCharacterRemoved has an extra optional onComplete parameter, so it
		/// cannot be attached here as a method group and needs a lambda wrapper.
		/// </summary>
		event Action<ICharacterViewRecord> OnCharacterRemoved;
		event Action<ICharacterViewRecord> OnCharacterUpdated;

		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		int NumCharacters { get; }
		BackgroundSettings Background { get; }
		bool HasTimedChoice { get; }
		float ChoiceTime { get; }
		float NormalizedChoiceTime { get; }

		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		void SetBackground(BackgroundSettings background);
		/// <summary>
		/// Returns a Background object, which is a different type from the BackgroundSettings that
		/// the Background property returns and SetBackground takes.
		/// </summary>
		Background GetBackground();
		/// <summary>
		/// One call covers both adding and updating, so callers do not check first whether the
		/// character is already in view.
		/// </summary>
		bool AddOrUpdateCharacterToView(ICharacterRecord characterRecord, string tag, bool overflow);
		bool RemoveCharacterFromView(ICharacterRecord characterRecord);
		void RemoveAllCharactersFromView();
		ICharacterRecord GetCharacterAt(int index);
		void FindAllCharacters(IList<ICharacterViewRecord> list, Predicate<ICharacterViewRecord> predicate);
		ICharacterViewRecord FindFirstCharacter(Predicate<ICharacterViewRecord> predicate);
	}
}
