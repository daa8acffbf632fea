/*
 * Builds a UI Image for a slot with a premultiplied-alpha material, the sprite at native size and
 * a tint. Unlike ImageCustomization it ignores the expression and any saved record, and it returns
 * the slot's scale unchanged, while SpriteAttachment multiplies it by pixel size.
 */
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.Character
{
	[AddComponentMenu("Raltarix/Image Attachment")]
	public class ImageAttachment : AbstractAttachment
	{
		[SerializeField]
		[VerifyNotNull]
		private Sprite sprite;

		[SerializeField]
		private Color color = Color.white;

		private static Shader preMultipliedAlphaShader;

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
			if (!preMultipliedAlphaShader)
				preMultipliedAlphaShader = Shader.Find("Raltarix/UI/Unlit-Transparent-PremultipliedAlpha");

			var obj = new GameObject(slot.name);
			var image = obj.AddComponent<Image>();
			// A fresh material per object, so changing one image's material leaves the others
			// alone.
			image.material = new Material(preMultipliedAlphaShader);
			image.sprite = sprite;
			image.SetNativeSize();
			image.color = Color;
			if (sprite)
			{
				// Turns the sprite's pixel pivot into a normalized one, e.g. (16,16) on a 32x32
				// sprite gives (0.5,0.5); skipped with no sprite, since there is no pivot to read.
				var scaledSize = image.rectTransform.sizeDelta * image.pixelsPerUnit;
				var pivot = new Vector2(sprite.pivot.x / scaledSize.x, sprite.pivot.y / scaledSize.y);
				image.rectTransform.pivot = pivot;
			}
			return obj;
		}

		public override GameObject CreateAttachmentFromRecord(Slot slot, ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null)
		{
			return CreateAttachment(slot, expression);
		}

		public override Vector3 ScaleAttachment(Slot slot)
		{
			return slot.Scale;
		}

		public override AbstractAttachmentRecord CreateRecord()
		{
			return new ImageAttachmentRecord(this);
		}
	}
}
