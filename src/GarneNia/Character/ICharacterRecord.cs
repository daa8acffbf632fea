/*
 * Declares the game's character record contract on top of StoryTime's; apart from NickName, the
 * look (avatar, skin, expression) is only read through properties and is changed through the
 * matching Set methods.
 */
namespace GarneNia.Character
{
	/// <summary>
	/// The game's save data of one character on top of StoryTime's record: avatar, nickname, skin,
	/// expression, attachment records and relations.
	/// </summary>
	public interface ICharacterRecord : StoryTime.Characters.ICharacterRecord
	{
		string NickName
		{
			get;
			set;
		}
		string SkinName
		{
			get;
		}
		string ExpressionName
		{
			get;
		}
		CharacterController Controller
		{
			get;
		}
		Avatar Avatar
		{
			get;
		}
		bool IsPlayer
		{
			get;
		}
		void SetAvatar(Avatar avatar);
		void SetSkin(string skinName);
		void SetExpression(string expressionName);
		/// <summary>
		/// Attachment records are addressed by both a skin name and a slot name, so a query needs
		/// both.
		/// </summary>
		bool HasAttachmentRecord(string skinName, string slotName);
		bool TryGetAttachmentRecord(string skinName, string slotName, out AbstractAttachmentRecord attachmentRecord);
		void SetAttachmentRecord(string skinName, string slotName, AbstractAttachmentRecord attachmentRecord);
		/// <summary>
		/// A relationship to another record is held as a float.
		/// </summary>
		float GetRelationshipTo(ICharacterRecord characterRecord);
		bool HasRelationshipTo(ICharacterRecord characterRecord);
		void ChangeRelationshipTo(ICharacterRecord characterRecord, float value);
		void SetRelationshipTo(ICharacterRecord characterRecord, float value);
		void PatchAttachmentRecords();
		void PatchAvatar();
	}
}
