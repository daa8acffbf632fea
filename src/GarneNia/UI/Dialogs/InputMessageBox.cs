/*
 * InputMessageBox asks the player for a line of text. Show pre-fills the field, stores the message
 * key and the callback, then opens the dialog; UpdateDataInternal localizes the message from the
 * stored key. Confirming passes the field's current text to the callback, if one was given, and
 * then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;
using elbeRo.Localization;
using elbeRo.AssetVerifier.Attributes;

namespace GarneNia.UI.Dialogs
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Input Dialog")]
	public class InputMessageBox : AbstractDialog<InputMessageBox>
	{
		#region Dynamic Data

		

		[SerializeField, VerifyNotNull]
		private InputField inputField = null;

		[SerializeField, VerifyNotNull]
		private Text messageText = null;

		#endregion

		#region Buttons

		

		[SerializeField, VerifyNotNull]
		private GameObject confirmButton = null;

		#endregion

		private string currentTextLocaId = null;

		private System.Action<string> onConfirmed = null;

		protected override void OnAwake()
		{
			base.OnAwake();

			// Registered once on awake; each Show only replaces the stored callback, so earlier
			// callbacks are not called again.
			UGUIEventListener.Get(this.confirmButton).onPointerClick += this.HandleConfirmButtonClickEvent;

		}

		public void Show(string textLocaId, string defaultInput, System.Action<string> onConfirmed)
		{

			this.inputField.text = defaultInput;
			this.currentTextLocaId = textLocaId;

			this.onConfirmed = onConfirmed;

			base.ShowInternal(null, null);
		}

		protected override void UpdateDataInternal()
		{
			this.messageText.text = Localizer.Get(this.currentTextLocaId);
		}

		private void HandleConfirmButtonClickEvent(GameObject button) {

			// The callback runs before Hide and gets the text as the player edited it.
			if (onConfirmed != null) {
				onConfirmed(inputField.text);
			}

			Hide ();
		}
		
	}
}
