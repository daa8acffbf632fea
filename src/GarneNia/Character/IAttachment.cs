using UnityEngine;

namespace GarneNia.Character
{
	/// <summary>
	/// Something that builds the GameObject of an avatar slot: an attachment asset or a customization behaviour.
	/// </summary>
	public interface IAttachment
	{
		string Name
		{
			get;
		}

		Slot Slot
		{
			get;
		}

		/// <summary>
		/// Creates the GameObject of the slot; expression is optional.
		/// </summary>
		GameObject CreateAttachment(Slot slot, string expression = null);
	}
}
