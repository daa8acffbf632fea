/*
 * Base for customization behaviours that also act as attachments: subclasses build the slot's
 * GameObject from defaults or from a saved behaviour record. Name is the asset name, and Slot
 * returns null.
 */
using UnityEngine;

namespace GarneNia.Character.Customization
{
	public abstract class AbstractAttachmentBehaviour : AbstractCustomizationBehaviour, IAttachment
	{
		[SerializeField]
		private string expression;

		public abstract GameObject CreateAttachment(Slot slot, string expression = null);

		public abstract GameObject CreateAttachmentFromRecord(AbstractCustomizationBehaviourRecord record, Slot slot, string expression = null);

		public string Name
		{
			get { return name; }
		}

		public Slot Slot
		{
			get { return null; }
		}

		public string Expression
		{
			get { return expression; }
		}
	}
}
