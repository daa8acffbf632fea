/*
 * Creates a character record from settings and finds records by guid or by settings; the Try
 * variant returns success as a bool and yields the record through its out parameter.
 */
namespace StoryTime.Characters
{
	public interface ICharacterRecordFactory
	{
		ICharacterRecord CreateCharacterRecord(CharacterSettings settings);
		ICharacterRecord FindCharacterRecord(string guid);
		bool TryGetByCharacterSettings(CharacterSettings characterSettings, out ICharacterRecord characterRecord);
	}
}
