/*
 * Serializable entry pairing a slot with the skin that owns it and an optional attachment; an
 * entry with no attachment is a blank the skin skips when building.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using System;
using UnityEngine;

namespace GarneNia.Character
{

	[Serializable]
	public class SlotAttachment
	{
		[SerializeField]
		[VerifyNotNull]
		private Slot slot;

		[SerializeField]
		[VerifyNotNull]
		private Skin skin;

		[SerializeField]
		private AbstractAttachment attachment;

		public SlotAttachment(Slot slot, Skin skin)
		{
			this.slot = slot;
			this.skin = skin;
		}

		public Slot Slot
		{
			get
			{
				return slot;
			}
		}

		public AbstractAttachment Attachment
		{
			get
			{
				return attachment;
			}
			set
			{
				attachment = value;
			}
		}

		public Skin Skin
		{
			get
			{
				return skin;
			}
		}

		/// <summary>
		/// Returns false when there was no attachment; the field itself is left as it was after
		/// Destroy.
		/// </summary>
		public bool RemoveAttachment()
		{
			if (attachment)
			{
				attachment.Destroy(true);
				return true;
			}

			return false;
		}
	}
}
