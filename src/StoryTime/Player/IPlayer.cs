/*
 * A named player holding character records; records are added and removed one at a time and looked
 * up by CharacterSettings through a Try-style call.
 */
using StoryTime.Characters;

namespace StoryTime.Player
{
	public interface IPlayer
	{
		string Name
		{
			get;
		}
		void AddCharacter(ICharacterRecord characterRecord);
		void RemoveCharacter(ICharacterRecord characterRecord);
		bool TryGetByCharacterSettings(CharacterSettings characterSettings, out ICharacterRecord characterRecord);
	}
}
