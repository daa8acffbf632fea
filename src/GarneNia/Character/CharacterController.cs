/*
 * Relays changes for one character record to the avatar runtimes registered with it. Each public
 * setter writes the record first and then walks the registered runtimes so they update from it.
 * Runtimes register and unregister themselves through their Controller property. Customization
 * calls find a slot attachment in the avatar on the record's settings, store a new or edited
 * CustomizationAttachmentRecord on the record, and make runtimes re-run SetCharacter. The bool
 * operators let callers test a controller with if (controller).
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GarneNia.Database;
using GarneNia.Character.Customization;

using elbeRo;

namespace GarneNia.Character
{
	public class CharacterController : StoryTime.Characters.ICharacterController
	{
		public ICharacterRecord Record { get; private set; }

		public CharacterController(ICharacterRecord record)
		{
			this.Record = record;
		}

		private List<AvatarRuntime> avatarRuntimes = new List<AvatarRuntime>();

		/// <summary>
		/// Returns false and adds nothing when the runtime is already listed, so the list holds
		/// each runtime once.
		/// </summary>
		public bool AddRuntime(AvatarRuntime avatarRuntime)
		{
			if (!avatarRuntimes.Contains(avatarRuntime))
			{
				avatarRuntimes.Add(avatarRuntime);
				return true;
			}
			return false;
		}

		public bool RemoveRuntime(AvatarRuntime avatarRuntime)
		{
			return avatarRuntimes.Remove(avatarRuntime);
		}

		public void SetAvatar(Avatar avatar)
		{
			Record.SetAvatar(avatar);
			// Runtimes receive the record's saved skin and expression names rather than the
			// avatar's defaults.
			ForEachRuntime((runtime) => runtime.SetAvatar(avatar, Record.SkinName, Record.ExpressionName));
		}

		public void SetSkin(string skinName)
		{
			Record.SetSkin(skinName);
			ForEachRuntime((runtime) => runtime.SetSkin(skinName, Record));
		}

		public void SetExpression(string expressionName)
		{
			Record.SetExpression(expressionName);
			ForEachRuntime((runtime) => runtime.SetExpression(expressionName, Record));
		}

		protected delegate void ForEachRuntimeCallback(AvatarRuntime action);

		protected void ForEachRuntime(ForEachRuntimeCallback callback)
		{
			for (int i = 0; i < avatarRuntimes.Count; i++)
			{
				var runtime = avatarRuntimes[i];
				callback(runtime);
			}
		}

		/// <summary>
		/// Reads the avatar from the AvatarBehaviour on the record's settings, not from the
		/// record's current avatar. Only a slot whose attachment is a CustomizationAttachment is
		/// changed; any other case logs a warning and changes nothing.
		/// </summary>
		public void SetCustomization(string skinName, string slotName, CustomizationSettings customization)
		{
			var avatarBehaviour = Record.Settings.GetBehaviour<AvatarBehaviour>();
			var avatar = avatarBehaviour.Avatar;

			var slotAttachment = avatar.GetSlotAttachment(slotName, skinName);

			if (slotAttachment != null && slotAttachment.Attachment && slotAttachment.Attachment as CustomizationAttachment)
			{
				var customizationAttachment = slotAttachment.Attachment as CustomizationAttachment;
				SetCustomization(customizationAttachment, customization);
			}
			else
			{
				Debug.LogWarning(string.Format("The slot {0} in skin {1} is not customizable", slotName, skinName));
			}
		}

		/// <summary>
		/// Same as the overload above, but the slot attachment comes from the named expression. An
		/// unknown expression returns silently, and skinName appears only in the warning.
		/// </summary>
		public void SetCustomization(string skinName, string slotName, string expressionName, CustomizationSettings customization)
		{
			var avatarBehaviour = Record.Settings.GetBehaviour<AvatarBehaviour>();
			var avatar = avatarBehaviour.Avatar;

			var expresison = avatar.Expressions.Find((x) => x.name == expressionName);
			if (expresison == null)
			{
				return;
			}
			var slotAttachment = expresison.FindAttachmentForSlot(slotName);

			if (slotAttachment != null && slotAttachment.Attachment && slotAttachment.Attachment as CustomizationAttachment)
			{
				var customizationAttachment = slotAttachment.Attachment as CustomizationAttachment;
				SetCustomization(customizationAttachment, customization);
			}
			else
			{
				Debug.LogWarning(string.Format("The slot {0} in skin {1} is not customizable", slotName, skinName));
			}
		}

		public void SetCustomizationColor(string skinName, string slotName, Color color)
		{
			var avatarBehaviour = Record.Settings.GetBehaviour<AvatarBehaviour>();
			var avatar = avatarBehaviour.Avatar;

			var slotAttachment = avatar.GetSlotAttachment(slotName, skinName);

			if (slotAttachment != null && slotAttachment.Attachment && slotAttachment.Attachment as CustomizationAttachment)
			{
				var customizationAttachment = slotAttachment.Attachment as CustomizationAttachment;
				SetCustomizationColor(customizationAttachment, color);
			}
			else
			{
				Debug.LogWarning(string.Format("The slot {0} in skin {1} is not customizable", slotName, skinName));
			}
		}

		/// <summary>
		/// Replaces any saved state for that skin and slot with a fresh record built from the given
		/// settings, so earlier per-behaviour choices are not carried over.
		/// </summary>
		void SetCustomization(CustomizationAttachment customizationAttachment, CustomizationSettings customization)
		{
			var attachmentRecord = new CustomizationAttachmentRecord(customizationAttachment, customization);

			Record.SetAttachmentRecord(customizationAttachment.Skin.name, customizationAttachment.Slot.name, attachmentRecord);
			ForEachRuntime((runtime) => runtime.SetCharacter(Record));
		}

		/// <summary>
		/// Edits the saved record in place: each behaviour record that is an
		/// IColorCustomizationRecord gets the colour, and others are left alone. With no saved
		/// record for the skin and slot, nothing changes and runtimes are not refreshed.
		/// </summary>
		void SetCustomizationColor(CustomizationAttachment customizationAttachment, Color color)
		{
			AbstractAttachmentRecord slotAttachmentRecord;
			if (Record.TryGetAttachmentRecord(customizationAttachment.Skin.name, customizationAttachment.Slot.name, out slotAttachmentRecord))
			{
				var customizationAttachmentRecord = slotAttachmentRecord as CustomizationAttachmentRecord;
				if (customizationAttachmentRecord)
				{
					for (int i = 0; i < customizationAttachmentRecord.NumBehaviours; i++)
					{
						var customizationRecord = customizationAttachmentRecord.GetBehaviourAt(i) as Customization.IColorCustomizationRecord;
						if (customizationRecord != null)
						{
							customizationRecord.SetColor(color);
						}
					}
				}
				ForEachRuntime((runtime) => runtime.SetCharacter(Record));
			}
		}

		public void ChangeRelationshipTo(ICharacterRecord characterRecord, float value)
		{
			Record.ChangeRelationshipTo(characterRecord, value);
			ForEachRuntime((runtime) => runtime.OnRelationshipChanged(characterRecord, value));
		}

		/// <summary>
		/// Runtimes receive the stored total read back after the set, while ChangeRelationshipTo
		/// passes the change amount itself.
		/// </summary>
		public void SetRelationshipTo(ICharacterRecord characterRecord, float value)
		{
			Record.SetRelationshipTo(characterRecord, value);
			ForEachRuntime((runtime) => runtime.OnSetRelationship(characterRecord, Record.GetRelationshipTo(characterRecord)));
		}

		/// <summary>
		/// No == overload is declared here, so these operators compare the reference with null: a
		/// non-null controller is true and null is false.
		/// </summary>
		public static implicit operator bool(CharacterController obj)
		{
			return !(obj == null);
		}

		public static bool operator true(CharacterController obj)
		{
			return !(obj == null);
		}

		public static bool operator false(CharacterController obj)
		{
			return (obj == null);
		}
	}
}
