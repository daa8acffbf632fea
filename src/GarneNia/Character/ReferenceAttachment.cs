/*
 * Stands in for another attachment: creation and scaling are passed to the referenced one with
 * this slot, and with no reference set they yield null or the slot's own scale. When loading from
 * a ReferenceAttachmentRecord, the record saved under the referenced skin's name and this slot's
 * name replaces the given one before delegating.
 */
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace GarneNia.Character
{
	[AddComponentMenu("Raltarix/Reference Attachment")]
	public class ReferenceAttachment : AbstractAttachment
	{
		[SerializeField]
		[VerifyNotNull]
		private AbstractAttachment reference;

		public AbstractAttachment Reference
		{
			get
			{
				return reference;
			}
		}

		public Skin ReferenceSkin
		{
			get
			{
				return reference ? reference.Skin : null;
			}
		}

		public Slot ReferenceSlot
		{
			get
			{
				return reference ? reference.Slot : null;
			}
		}

		public override GameObject CreateAttachment(Slot slot, string expression = null)
		{
			return Reference ? Reference.CreateAttachment(slot, expression) : null;
		}

		public override GameObject CreateAttachmentFromRecord(Slot slot, ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null)
		{
			// The record may be missing or not a ReferenceAttachmentRecord; then the cast gives null
			// and no lookup is made.
			var reference = attachmentRecord as ReferenceAttachmentRecord;
			if (reference != null)
				characterRecord.TryGetAttachmentRecord(reference.SkinName, slot.name, out attachmentRecord);
			return Reference ? Reference.CreateAttachmentFromRecord(slot, characterRecord, attachmentRecord, expression) : null;
		}

		public override Vector3 ScaleAttachment(Slot slot)
		{
			return Reference ? Reference.ScaleAttachment(slot) : slot.Scale;
		}

		public override AbstractAttachmentRecord CreateRecord()
		{
			return new ReferenceAttachmentRecord(this);
		}
	}
}
