/*
 * Maps each slot of one avatar to an optional attachment and builds those attachments under an
 * avatar runtime. SynchronizeSkinsToAvatar prunes entries whose slot, skin or avatar membership is
 * gone, adds blank entries for new slots, then sorts into avatar slot order. The instantiate
 * methods skip blanks and, for each other entry, replace any same-named object under the runtime
 * with a freshly built one.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.Character
{
	public class Skin : ScriptableObject
	{
		[SerializeField]
		[VerifyContiguous]
		private List<SlotAttachment> attachments;

		[SerializeField]
		[VerifyNotNull]
		private Avatar avatar;

		public Avatar Avatar
		{
			get
			{
				return avatar;
			}
			set
			{
				avatar = value;
			}
		}

		public List<SlotAttachment> Attachments
		{
			get
			{
				return attachments;
			}
		}

		private void OnEnable()
		{
			if (attachments == null)
				attachments = new List<SlotAttachment>();
		}

		/// <summary>
		/// Sorting last puts the blank entries added by the second step into slot order; all three
		/// steps read Avatar, so it must be assigned.
		/// </summary>
		public void SynchronizeSkinsToAvatar()
		{		
			RemoveAllInvalidSlotAttachments();
			AddAllMissingSlotAttachments();
			SortAttachmentsBySlot();
		}

		//Remove any null attachments from the skin, this is mainly for cleaning up
		private void RemoveAllInvalidSlotAttachments()
		{
			// Matches are collected first and removed afterwards, so the list isn't changed while
			// FindAll walks it.
			var invalidSlotAttachments = Attachments.FindAll(
				delegate(SlotAttachment slotData)
				{                       
					// Slot and Skin use Unity's null comparison, so deleted assets count as
					// missing too.
					return slotData.Slot == null || slotData.Skin == null|| !Avatar.Slots.Contains(slotData.Slot); 
				}
			);
			RemoveAttachments(invalidSlotAttachments);
		}

		//Add any missing attachments to the skin from the Avatar's Skeleton
		private void AddAllMissingSlotAttachments()
		{		
			for (int i = 0; i < Avatar.NumSlots; i++)
			{
				Slot slot = Avatar.GetSlotAt(i);
				// Linear search per slot; an avatar listing the same slot twice still gets one
				// entry, because the second pass finds the entry added by the first.
				if (Attachments.Find(delegate(SlotAttachment slotData) { return slotData.Slot == slot; }) == null)
				{
					//Missing Slot Found Add a blank attachment to this skin
					SlotAttachment newAttachment = new SlotAttachment(slot, this);
					Attachments.Add(newAttachment);
				}
			}
		}

		//Sorts all of the skin attachments into the same order as the Avatars Slots
		private void SortAttachmentsBySlot()
		{
			Attachments.Sort(delegate(SlotAttachment a, SlotAttachment b)
			{
				// For example, with avatar slots [Hair, Face], entries [Face, Hair] compare as
				// indices 1 and 0 and end up [Hair, Face].
				return this.Avatar.Slots.IndexOf(a.Slot).CompareTo(this.Avatar.Slots.IndexOf(b.Slot));
			});
		}

		//Instantiate all of the prefabs into the runtimes gameobject
		public void InstantiateAttachments(AvatarRuntime runtime, string expressionName = null)
		{
			for (int i = 0; i < Attachments.Count; i++)
			{
				var slotAttachment = Attachments[i];
				//Check to see if the attachment exists i.e. not a blank space
				if (slotAttachment.Attachment)
				{
					CreateAttachment(runtime, slotAttachment, expressionName);
				}
			}
		}

		public void InstantiateAttachmentsFromRecord(AvatarRuntime runtime, ICharacterRecord characterRecord, string expressionName = null)
		{
			for (int i = 0; i < Attachments.Count; i++)
			{
				var slotAttachment = Attachments[i];
				//Check to see if the attachment exists i.e. not a blank space
				if (slotAttachment.Attachment)
				{
					AbstractAttachmentRecord attachmentRecord;
					// Records are keyed by this skin asset's name and the slot's name; the result
					// is ignored and the out value is passed on as is.
					characterRecord.TryGetAttachmentRecord(name, slotAttachment.Slot.name, out attachmentRecord);
					CreateAttachmentFromRecord(runtime, characterRecord, slotAttachment, attachmentRecord, expressionName);
				}
			}
		}

		protected GameObject CreateAttachment(AvatarRuntime runtime, SlotAttachment slotAttachment, string expressionName = null)
		{
			var slot = slotAttachment.Slot;
			// The index is read before the old objects are destroyed and applied after parenting,
			// so the new object takes that sibling index. Old objects are destroyed even when the
			// attachment returns null.
			var oldIndex = runtime.GetRuntimeTransformIndex(slot);
			runtime.DestroyAllSlotsWithName(slot.name);
			var obj = slotAttachment.Attachment.CreateAttachment(slot, expressionName);
			if (obj)
			{
				obj.transform.SetParent(runtime.transform);
				obj.transform.localPosition = slot.Position;
				obj.transform.localRotation = slot.Rotation;
				// Scale comes from the attachment, not the slot, since some attachment types
				// multiply it, e.g. by sprite pixel size.
				obj.transform.localScale = slotAttachment.Attachment.ScaleAttachment(slot);
				obj.transform.SetSiblingIndex(oldIndex);
			}
			return obj;
		}

		protected GameObject CreateAttachmentFromRecord(AvatarRuntime runtime, ICharacterRecord characterRecord, SlotAttachment slotAttachment, AbstractAttachmentRecord attachmentRecord, string expressionName = null)
		{
			var slot = slotAttachment.Slot;
			var oldIndex = runtime.GetRuntimeTransformIndex(slot);
			runtime.DestroyAllSlotsWithName(slot.name);
			var obj = slotAttachment.Attachment.CreateAttachmentFromRecord(slot, characterRecord, attachmentRecord, expressionName);
			if (obj)
			{
				obj.transform.SetParent(runtime.transform);
				obj.transform.localPosition = slot.Position;
				obj.transform.localRotation = slot.Rotation;
				obj.transform.localScale = slotAttachment.Attachment.ScaleAttachment(slot);
				obj.transform.SetSiblingIndex(oldIndex);
			}
			return obj;
		}

		private void RemoveAttachments(IList<SlotAttachment> attachments)
		{
			for (int i = attachments.Count; --i >= 0;)
			{
				RemoveAttachment(attachments[i]);
			}
		}

		private bool RemoveAttachment(SlotAttachment slotAttachment)
		{
			// Short-circuit: the attachment is destroyed only if the entry was in this skin's
			// list; removal uses reference equality.
			return attachments.Remove(slotAttachment) && slotAttachment.RemoveAttachment();
		}

		public SlotAttachment FindAttachmentForSlot(Slot slot)
		{
			return attachments.FindFirstOrDefault(s => s.Slot == slot);
		}

		public SlotAttachment FindAttachmentForSlot(string slotName)
		{
			// Compares slot asset names exactly and returns the first match in list order.
			return attachments.FindFirstOrDefault(s => s.Slot.name == slotName);
		}
	}
}
