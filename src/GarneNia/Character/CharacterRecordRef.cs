/*
 * Serializable reference to a character record by guid, resolved through CharacterManager; a
 * result that is not this namespace's ICharacterRecord becomes null.
 */
using System;
using System.Runtime.Serialization;

using GarneNia.Database;

namespace GarneNia.Character
{
	[Serializable]
	[DataContract]
	public sealed class CharacterRecordRef : AbstractRecordRef<ICharacterRecord>
	{
		public CharacterRecordRef() : base() { }
		public CharacterRecordRef(ICharacterRecord record) : base(record) { }
		public CharacterRecordRef(string guid) : base(guid) { }

		protected override ICharacterRecord FindRecord(string guid)
		{
			return StoryTime.Characters.CharacterManager.FindCharacterRecord(guid) as ICharacterRecord;
		}
	}
}
