/*
 * Holds the saved state of one character: avatar reference, nickname, skin and expression names,
 * attachment records per skin and slot, and relationships to other records. Fields are serialized
 * by both Unity and DataContract, while the controller is excluded and recreated on first access.
 * Attachment records exist for the skin and slot pairs that have an attachment:
 * SynchronizeAttachmentRecords rebuilds all of them, and PatchAttachmentRecords adds only the
 * missing ones. Relationship lookups find the first relation whose target is the same record
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using UnityEngine;

using GarneNia.Character.Customization;
using GarneNia.Database;

using StoryTime.Characters;

using elbeRo.Database;
using elbeRo.Serialization;

namespace GarneNia.Character
{ 
	[Serializable]
	[DataContract]
	public class CharacterRecord : AbstractCharacterRecord, GarneNia.Character.ICharacterRecord
	{
		[SerializeField][DataMember]
		private AssetRef<Avatar> avatar = new AssetRef<Avatar>(IdAsset.InvalidId);
		[SerializeField][DataMember]
		private string nickName = string.Empty;
		[IgnoreDataMember]
		public string NickName { get { return nickName; } set { nickName = value; } }

		/// <summary>
		/// The default is Default, but the constructor replaces it with the avatar's initial skin
		/// name; expressionName keeps Neutral.
		/// </summary>
		[SerializeField][DataMember]
		private string skinName = "Default";
		[IgnoreDataMember]
		public string SkinName
		{
			get { return skinName; }
		}

		[SerializeField][DataMember]
		private string expressionName = "Neutral";
		[IgnoreDataMember]
		public string ExpressionName
		{
			get { return expressionName; }
		}

		/// <summary>
		/// Keyed through GetKey, which puts the slot name in Key and the skin name in Value; every
		/// access here goes through it.
		/// </summary>
		[SerializeField][DataMember]
		private Dictionary<KeyValuePair<string, string>, AbstractAttachmentRecord> attachmentRecords = new Dictionary<KeyValuePair<string, string>, AbstractAttachmentRecord>();

		[SerializeField][DataMember]
		private RelationRuntimeDatabase relations = new RelationRuntimeDatabase();

		/// <summary>
		/// Not serialized; the getter creates it on first access, including after loading.
		/// </summary>
		[NonSerialized]
		CharacterController controller;
		[IgnoreDataMember]
		public CharacterController Controller
		{
			get
			{
				if (controller == null)
				{
					controller = new CharacterController(this);
				}
				return controller;
			}
		}

		[IgnoreDataMember]
		public Avatar Avatar
		{
			get { return avatar.Asset; }
			private set { avatar = value; }
		}

		public CharacterRecord(CharacterSettings characterSettings) : base(characterSettings) 
		{
			var avatarBehaviour = characterSettings.GetBehaviour<AvatarBehaviour>();
			var avatar = avatarBehaviour.Avatar;

			skinName = avatar.InitialSkin.name;
			SetAvatar(avatar);

			SynchronizeAttachmentRecords(avatar);
		}

		/// <summary>
		/// Clears all existing records first, so saved customizations are reset. Example: two skins
		/// and three slots, with attachments on four of the six pairs, yields four records.
		/// </summary>
		public void SynchronizeAttachmentRecords(Avatar avatar)
		{
			attachmentRecords.Clear();

			for (int i = 0; i < avatar.Skins.Count; i++)
			{
				var skin = avatar.Skins[i];
				SynchronizeAttachmentRecordForSkin(avatar, skin);
			}
		}

		void SynchronizeAttachmentRecordForSkin(Avatar avatar, Skin skin)
		{
			for (int i = 0; i < avatar.Slots.Count; i++)
			{
				var slot = avatar.Slots[i];
				var slotAttachment = skin.FindAttachmentForSlot(slot);

				if (slotAttachment != null && slotAttachment.Attachment)
				{
					var attachmentRecord = slotAttachment.Attachment.CreateRecord();
					SetAttachmentRecord(skin.name, slot.name, attachmentRecord);
				}
			}
		}

		[IgnoreDataMember]
		public virtual bool IsPlayer
		{
			get
			{ return false; }
		}

		public void SetAvatar(Avatar avatar)
		{
			this.Avatar = avatar;
		}

		/// <summary>
		/// DataContract deserialization does not run field initializers, so a relations list absent
		/// from the data would otherwise stay null.
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext streamingContext)
		{
			if (relations == null)
			{
				relations = new RelationRuntimeDatabase();
			}
		}

		public void SetSkin(string skinName)
		{
			this.skinName = skinName;
		}

		public void SetExpression(string expressionName)
		{
			this.expressionName = expressionName;
		}

		public bool HasAttachmentRecord(string skinName, string slotName)
		{
			var key = GetKey(skinName, slotName);
			return attachmentRecords.ContainsKey(key);
		}

		public bool TryGetAttachmentRecord(string skinName, string slotName, out AbstractAttachmentRecord attachmentRecord)
		{
			var key = GetKey(skinName, slotName);
			return attachmentRecords.TryGetValue(key, out attachmentRecord);
		}

		public void SetAttachmentRecord(string skinName, string slotName, AbstractAttachmentRecord attachmentRecord)
		{
			var key = GetKey(skinName, slotName);
			attachmentRecords[key] = attachmentRecord;
		}

		private static KeyValuePair<string, string> GetKey(string skinName, string slotName)
		{
			return new KeyValuePair<string,string>(slotName, skinName) ;
		}

		public float GetRelationshipTo(ICharacterRecord characterRecord)
		{
			var relationRecord = relations.FindFirst(relation => relation.To == characterRecord);
			if (relationRecord != null)
			{
				return relationRecord.Relation;
			}
			return 0.0f;
		}

		public bool HasRelationshipTo(ICharacterRecord characterRecord)
		{
			return relations.FindFirst(relation => relation.To == characterRecord) != null;
		}

		/// <summary>
		/// Adds a relation holding value when none exists; otherwise the existing relation is
		/// changed by value. SetRelationshipTo uses the same lookup but replaces the value.
		/// </summary>
		public void ChangeRelationshipTo(ICharacterRecord characterRecord, float value)
		{
			var relationRecord = relations.FindFirst(relation => relation.To == characterRecord);

			if (relationRecord == null)
			{
				AddRelationship(characterRecord, value);
			}
			else
			{
				relationRecord.ChangeRelationship(value);
			}
		}

		public void SetRelationshipTo(ICharacterRecord characterRecord, float value)
		{
			var relationRecord = relations.FindFirst(relation => relation.To == characterRecord);

			if (relationRecord == null)
			{
				AddRelationship(characterRecord, value);
			}
			else
			{
				relationRecord.SetRelation(value);
			}
		}

		/// <summary>
		/// Returns null and adds nothing when a relation to that record already exists.
		/// </summary>
		RelationRecord AddRelationship(ICharacterRecord characterRecord, float value)
		{
			if (!HasRelationshipTo(characterRecord))
			{
				var relationRecord = new RelationRecord(this, characterRecord, value);
				relations.Add(relationRecord);
				return relationRecord;
			}
			return null;
		}

		/// <summary>
		/// A non-empty nickname is used as a localization key in place of the base name.
		/// </summary>
		public override string GetLocalizedName()
		{
			return string.IsNullOrEmpty(nickName) ? base.GetLocalizedName() : elbeRo.Localization.Localizer.Get(nickName);
		}

		/// <summary>
		/// Unlike SynchronizeAttachmentRecords, keeps existing records and only creates records for
		/// pairs of the current Avatar that have an attachment but no record.
		/// </summary>
		public void PatchAttachmentRecords()
		{
			for (int i = 0; i < Avatar.Skins.Count; i++)
			{
				var skin = Avatar.Skins[i];
				PatchAttachmentRecordsForSkin(skin);
			}
		}

		void PatchAttachmentRecordsForSkin(Skin skin)
		{
			for (int i = 0; i < Avatar.Slots.Count; i++)
			{
				var slot = Avatar.Slots[i];
				var slotAttachment = skin.FindAttachmentForSlot(slot);

				if (slotAttachment != null && slotAttachment.Attachment && !HasAttachmentRecord(skin.name, slot.name))
				{
					var attachmentRecord = slotAttachment.Attachment.CreateRecord();
					SetAttachmentRecord(skin.name, slot.name, attachmentRecord);
				}
			}
		}

		/// <summary>
		/// Switches to the settings' avatar only when the settings are not IsSchrode, have an
		/// AvatarBehaviour and point at a different avatar; attachment records are left as they
		/// are.
		/// </summary>
		public void PatchAvatar()
		{
			var avatarBehaviour = Settings.GetBehaviour<AvatarBehaviour>();
			if (!Settings.IsSchrode && avatarBehaviour != null && this.Avatar != avatarBehaviour.Avatar)
			{
				SetAvatar(avatarBehaviour.Avatar);
			}
		}
	}
}
