/*
 * Creates and finds character records in the player's saved data. New records are appended to the
 * player's character list. Lookups by guid or by settings check the player's own character record
 * first and then that list.
 */
using System;

using GarneNia.Player;
using StoryTime.Characters;

namespace GarneNia.Character
{
	public class CharacterRecordFactory : ICharacterRecordFactory
	{
		private IPlayer player;

		public CharacterRecordFactory(IPlayer player)
		{
			this.player = player;
		}

		/// <summary>
		/// Each call adds a new record, even if one for these settings is already listed.
		/// </summary>
		public StoryTime.Characters.ICharacterRecord CreateCharacterRecord(CharacterSettings settings)
		{
			var record = new CharacterRecord(settings);
			player.Record.Characters.Add(record);
			return record;
		}

		public StoryTime.Characters.ICharacterRecord FindCharacterRecord(string guid)
		{
			if (player.Record.PlayerCharacterRecord.Guid.Equals(guid))
			{
				return player.Record.PlayerCharacterRecord;
			}
			return player.Record.Characters.FindFirst(character => character.Guid.Equals(guid));
		}

		public bool TryGetByCharacterSettings(CharacterSettings characterSettings, out StoryTime.Characters.ICharacterRecord characterRecord)
		{
			if (player.Record.PlayerCharacterRecord.Settings == characterSettings)
			{
				characterRecord = player.Record.PlayerCharacterRecord;
				return true;
			}
			return player.Record.Characters.TryGetByCharacterSettings(characterSettings, out characterRecord);
		}
	}
}
