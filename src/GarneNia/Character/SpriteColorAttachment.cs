/*
 * Sprite attachment that also tints its renderer with a stored colour; the saved record is
 * ignored, so the tint always comes from this component.
 */
using UnityEngine;

namespace GarneNia.Character
{
	[AddComponentMenu("Raltarix/Sprite Color Attachment")]
	public class SpriteColorAttachment : SpriteAttachment
	{
		[SerializeField]
		private Color color = Color.white;

		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		public override GameObject CreateAttachment(Slot slot, string expression = null)
		{
			// The base ignores the expression, so it isn't passed; the base always adds the
			// SpriteRenderer read below.
			var obj = base.CreateAttachment(slot);
			var spriteRenderer = obj.GetComponent<SpriteRenderer>();
			spriteRenderer.color = color;
			return obj;
		}

		public override GameObject CreateAttachmentFromRecord(Slot slot, ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null)
		{
			return CreateAttachment(slot, expression);
		}

		public override AbstractAttachmentRecord CreateRecord()
		{
			return new SpriteColorAttachmentRecord(this);
		}
	}
}
