/*
 * A character record identified by a serialized Guid, exposing its CharacterSettings and a
 * localized name.
 */
using elbeRo.Serialization;

namespace StoryTime.Characters
{
	public interface ICharacterRecord : ISerializedUnique
	{
		CharacterSettings Settings
		{
			get;
		}
		string GetLocalizedName();
	}
}
