using UnityEngine;

namespace GarneNia.Character
{
	/// <summary>
	/// Skin whose filled slots replace the matching slots already on the runtime.
	/// </summary>
	public class Expression : Skin
	{
		public void OverrideAttachments(AvatarRuntime runtime)
		{
			for (int i = 0; i < Attachments.Count; i++)
			{
				var slotAttachment = Attachments[i];
				//Check to see if the attachment exists i.e. not a blank space
				if (slotAttachment.Attachment)
				{
					//Find and destroy any attachment of the same name as whatever we are creating
					var slot = slotAttachment.Slot;
					// Any existing objects with this slot name are removed before the replacement
					// is built, so none are left stacked.
					runtime.DestroyAllSlotsWithName(slot.name);
					//Creates a new attachment with a null expression
					CreateAttachment(runtime, slotAttachment);
				}
			}
		}
	}
}
