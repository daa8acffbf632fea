/*
 * Converts a player's record to and from one string entry in a MultiTypeDictionary, and is marked
 * obsolete in favour of JSON. Serialize turns player.Record into a string through
 * CustomSerializer, and Deserialize hands a stored string to the private helper, which replaces
 * the player's record.
 */
using System;
using SdkCore;
using elbeRo.Serialization;
using GarneNia.Player;
using UnityEngine;

namespace GarneNia.Platform.ChilliConnect.Serialization
{
	[Obsolete("Do not use anymore, json is used to serialize player data for chilli connect")]
	public class PlayerRecordSerializer : AbstractRecordSerializer<IPlayer>
	{
		private const string playerNameKey = "PLAYER_NAME";
		private const string starterpackOfferCreationTimeKey = "SPECIAL_OFFER";
		private const string playerRecordKey = "PLAYER_RECORD";

		public PlayerRecordSerializer () : base()
		{
		}

		public override MultiTypeDictionary Serialize (IPlayer player)
		{
			MultiTypeDictionaryBuilder playerRecordDictionaryBuilder = new MultiTypeDictionaryBuilder ();

			// save the player record
			string binaryPlayerRecord = CustomSerializer.SerializeToString (player.Record);
			playerRecordDictionaryBuilder.Add (playerRecordKey, binaryPlayerRecord);

			return playerRecordDictionaryBuilder.Build ();
		}

		public override void Deserialize (MultiTypeDictionary dictionary, IPlayer player)
		{
			// A missing key or an empty string leaves the player's current record untouched.
			if (dictionary.ContainsKey (playerRecordKey)) {
				string playerRecord = dictionary.GetString (playerRecordKey);
				if (!String.IsNullOrEmpty (playerRecord)) {
					this.DeserializePlayerRecord (playerRecord, player);
				}
			}
		}

		private void DeserializePlayerRecord (string binaryFormattedPlayerRecord, IPlayer player)
		{
			// Any exception from deserializing is logged through Unity and swallowed, so the
			// player keeps the old record. This includes a failed cast when the result is not an
			// IPlayerRecord. A null result is skipped the same way.
			try {
				IPlayerRecord record = (IPlayerRecord)CustomSerializer.DeserializeFromString (binaryFormattedPlayerRecord);
				if (record != null) {
					player.SetRecord (record);
				}
			} catch (Exception e) {
				Debug.LogException (e);
			}
		}
	}
}
