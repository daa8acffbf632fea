/*
 * Pairs a character record with the Tag and Overflow values that AddCharacter and
 * AddOrUpdateCharacterToView take.
 */
using elbeRo.Serialization;
using GarneNia.Character;

namespace GarneNia.StorySystem
{
	public interface ICharacterViewRecord
	{
		ICharacterRecord Record { get; }
		bool Overflow { get; set; }
		string Tag { get; set; }
	}
}
