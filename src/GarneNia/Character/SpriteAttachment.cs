/*
 * Builds a plain SpriteRenderer object for a slot, ignoring expression and saved record; Skin then
 * places it, and this class supplies a scale measured in sprite pixels.
 */
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;

namespace GarneNia.Character
{
	[AddComponentMenu("Raltarix/Sprite Attachment")]
	public class SpriteAttachment : AbstractAttachment
	{
		[SerializeField]
		[VerifyNotNull]
		private Sprite sprite;

		public Sprite Sprite
		{
			get
			{
				return sprite;
			}
			set
			{
				sprite = value;
			}
		}

		public override GameObject CreateAttachment(Slot slot, string expression = null)
		{
			// Named after the slot, the same name Skin passes to DestroyAllSlotsWithName when
			// replacing it.
			var obj = new GameObject(slot.name);
			var spriteRenderer = obj.AddComponent<SpriteRenderer>();
			spriteRenderer.sprite = sprite;
			// Higher draw orders render in front within the same sorting layer.
			spriteRenderer.sortingOrder = slot.DrawOrder;
			return obj;
		}

		public override GameObject CreateAttachmentFromRecord(Slot slot, ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null)
		{
			return CreateAttachment(slot, expression);
		}

		public override Vector3 ScaleAttachment(Slot slot)
		{
			// The sprite's size in pixels scales the slot's scale. For example, a 64x32 sprite with
			// scale 1 gives (64,32,1).
			return sprite ? Vector3.Scale(slot.Scale, new Vector3(sprite.rect.width, sprite.rect.height, 1f)) : slot.Scale;
		}

		public override AbstractAttachmentRecord CreateRecord()
		{
			return new SpriteAttachmentRecord(this);
		}
	}
}
