/*
 * Concrete story dialog that closes the character-group view base over itself and adds nothing of
 * its own.
 */
using System;
using UnityEngine;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: DialogBox Single")]
	public class DialogBoxSingle : AbstractCharacterGroupStoryView<DialogBoxSingle>
	{
		public DialogBoxSingle()
		{
		}
	}
}
