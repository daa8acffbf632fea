/*
 * Attachment whose GameObject is produced by its CustomizationSettings, either from defaults or
 * from a saved CustomizationAttachmentRecord; its saved record holds one behaviour record per
 * setting behaviour.
 */
using UnityEngine;

using elbeRo.AssetVerifier.Attributes;

namespace GarneNia.Character.Customization
{
	/// <summary>
	/// An attachment that can be customized.
	/// </summary>
	[AddComponentMenu("Raltarix/Customization Attachment")]
	public class CustomizationAttachment : AbstractAttachment
	{
		[SerializeField][VerifyNotNull]
		private CustomizationSettings customization;

		public CustomizationSettings Customization
		{
			get { return customization; }
			set { customization = value; }
		}

		/// <summary>
		/// Returns null when no settings are assigned.
		/// </summary>
		public override GameObject CreateAttachment(Slot slot, string expression = null)
		{
			if (this.Customization)
			{
				return this.Customization.CreateAttachment(slot, expression);
			}
			return null;
		}

		/// <summary>
		/// A CustomizationAttachmentRecord builds from the settings stored in it rather than this
		/// attachment's current ones; a null record or any other record type falls back to the
		/// default build.
		/// </summary>
		public override GameObject CreateAttachmentFromRecord(Slot slot, ICharacterRecord characterRecord, AbstractAttachmentRecord attachmentRecord, string expression = null)
		{
			if (attachmentRecord is CustomizationAttachmentRecord)
			{
				var customizationAttachmentRecord = attachmentRecord as CustomizationAttachmentRecord;
				return customizationAttachmentRecord.Settings.CreateAttachmentFromRecord(customizationAttachmentRecord, slot, expression);
			}
			return CreateAttachment(slot, expression);
		}

		/// <summary>
		/// The slot's scale is used unchanged.
		/// </summary>
		public override Vector3 ScaleAttachment(Slot slot)
		{
			return slot.Scale;
		}

		public override AbstractAttachmentRecord CreateRecord()
		{
			return new CustomizationAttachmentRecord(this, Customization);
		}
	}
}
