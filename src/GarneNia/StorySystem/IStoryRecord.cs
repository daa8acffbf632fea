/*
 * Saved story state extending StoryTime's IStoryRecord. It holds the background and music, unlock,
 * reward and finish flags, a float progress, and the characters on screen. Characters are added
 * with a tag and an overflow flag, matching ICharacterViewRecord. They can be read by index
 * through GetNumCharacters and GetCharacterAt, or searched with predicates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using elbeRo.StateMachine;
using elbeRo.Serialization;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using GarneNia.Rendering;
using GarneNia.Character;

namespace GarneNia.StorySystem
{
	public interface IStoryRecord : StoryTime.StoryStateMachine.IStoryRecord
	{
		BackgroundSettings Background { get; }
		Audio.AudioSettings Music { get; }
		bool IsUnlocked { get; }
		bool IsRewardRedeemed { get; }
		bool IsFinished { get; }

		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		void SetBackground(BackgroundSettings background);
		void SetMusic(Audio.AudioSettings audioSettings);
		bool AddCharacter(ICharacterRecord characterRecord, string tag, bool overflow);
		bool RemoveCharacter(ICharacterRecord characterRecord);
		bool TryGetCharacterViewRecord(ICharacterRecord characterRecord, out ICharacterViewRecord characterViewRecord);
		int GetNumCharacters();
		ICharacterRecord GetCharacterAt(int index);
		/// <summary>
		/// Writes matches into the list the caller passes instead of returning a new one, so the
		/// caller chooses the container and can reuse it.
		/// </summary>
		void FindAllCharacters(IList<ICharacterViewRecord> list, Predicate<ICharacterViewRecord> predicate);
		ICharacterViewRecord FindFirstCharacter(Predicate<ICharacterViewRecord> predicate);
		float GetProgress();
	}
}
