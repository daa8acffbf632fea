/*
 * A runtime database of Guid-identified records that can also look up a character record by its
 * CharacterSettings, returning success as a bool.
 */
using elbeRo.Database;
using elbeRo.Serialization;


namespace StoryTime.Characters
{
	public interface ICharacterRuntimeDatabase<T> : IRuntimeDatabase<T> where T : ISerializedUnique
	{
		bool TryGetByCharacterSettings(CharacterSettings characterSetting, out ICharacterRecord characterSettingsRecord);
	}
}
