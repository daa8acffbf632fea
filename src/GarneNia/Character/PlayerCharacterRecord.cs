/*
 * Character record for the player: it always reports IsPlayer as true and gives a stored name, set
 * through SetName, as its localized name.
 */
using StoryTime.Characters;
using System.Runtime.Serialization;
using UnityEngine;

namespace GarneNia.Character
{
	[System.Serializable]
	[DataContract]
	public class PlayerCharacterRecord : CharacterRecord
	{
		[SerializeField]
		[DataMember]
		private string characterName;

		public PlayerCharacterRecord(CharacterSettings characterSettings) : base(characterSettings)
		{
		}

		/// <summary>
		/// Only the backing field is serialized; the property is excluded.
		/// </summary>
		[IgnoreDataMember]
		public string CharacterName
		{
			get
			{
				return characterName;
			}
		}

		[IgnoreDataMember]
		public override bool IsPlayer
		{
			get
			{
				return true;
			}
		}

		public void SetName(string characterName)
		{
			this.characterName = characterName;
		}

		/// <summary>
		/// Returns null until SetName has been called.
		/// </summary>
		public override string GetLocalizedName()
		{
			return characterName;
		}
	}
}
