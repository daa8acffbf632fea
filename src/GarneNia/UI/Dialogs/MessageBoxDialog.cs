/*
 * MessageBoxDialog shows a headline, a message and a row of buttons built from ButtonCallback
 * entries. Show stores the keys and the button array, then opens the dialog. UpdateDataInternal
 * returns the previous buttons to the pool, adds one pooled copy of the inactive prefab per entry
 * under the layout group, and localizes both texts. Each button object maps to its callback in
 * buttonInstances; a click hides the dialog first and then runs the mapped callback, if there is
 * one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics.CodeAnalysis;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;
using System.Collections.Generic;
using elbeRo.Localization;
using elbeRo.AssetVerifier.Attributes;

namespace GarneNia.UI.Dialogs
{
    [AddComponentMenu("Raltarix/UI/Dialogs/UI: MessageBox Dialog")]
    public class MessageBoxDialog : AbstractDialog<MessageBoxDialog>
	{
		#region Dynamic Data
		
		[Header("Dynamic Data"), SerializeField, VerifyNotNull]
		private Text headlineText = null;

		[SerializeField, VerifyNotNull]
		private Text messageText = null;

		#endregion
		
		#region Buttons

		[SerializeField, VerifyNotNull, Tooltip("The button prefab")]
		private GameObject buttonPrefab = null;

		[SerializeField, VerifyNotNull, Tooltip("the grid which will be used to display all buttons")]
		private LayoutGroup buttonLayoutGroup = null;

		#endregion

		/// <summary>
		/// Pairs a localization key for a button label with an optional action; a null action makes
		/// the button only close the dialog.
		/// </summary>
		public class ButtonCallback
		{
			public ButtonCallback(string label, System.Action callback = null)
			{
				this.Label = label;
				this.Callback = callback;
			}

			public string Label { get; private set; }
			public System.Action Callback { get; private set; }
		}

		/// <summary>
		/// Maps each live button object to its callback; CleanUp clears it once the objects go back
		/// to the pool.
		/// </summary>
		private Dictionary<GameObject, System.Action> buttonInstances = new Dictionary<GameObject, System.Action>();
		
		private ButtonCallback[] currentButtons = null;
		
		private string currentHeadlineLocaId = null;
		private string currentTextLocaId = null;

		protected override void OnAwake()
		{
			base.OnAwake();
			
			// The prefab stays inactive as a template; AddButton activates each copy.
			this.buttonPrefab.SetActive(false);
		}

		public void Show(string headlineLocaId, string textLocaId, params ButtonCallback[] buttons)
		{

			this.currentButtons = buttons;

			this.currentHeadlineLocaId = headlineLocaId;
			this.currentTextLocaId = textLocaId;
			
			base.ShowInternal(null, null);
		}

		

		protected override void UpdateDataInternal()
		{
			// Old buttons are released before new ones are added, so repeated updates do not stack
			// duplicates.
			this.CleanUp();

			if (this.buttonPrefab)
			{
				// currentButtons is the params array from Show; a Show with no buttons gives an
				// empty array and no buttons.
				for (int index = 0, count = this.currentButtons.Length; index < count; index++)
				{
					ButtonCallback buttonData = this.currentButtons[index];

					this.AddButton(buttonData);
				}
			}

			this.headlineText.text = Localizer.Get(this.currentHeadlineLocaId);
			this.messageText.text = Localizer.Get(this.currentTextLocaId);
		}
		
		private void AddButton(ButtonCallback button)
		{
			// Parented to the layout group when one is set, otherwise to the dialog itself.
			var buttonObject = GameObjectPool.Instantiate(this.buttonPrefab, this.buttonLayoutGroup ? this.buttonLayoutGroup.transform : this.transform);

			buttonObject.SetActive(true);
			
			var textField = buttonObject.GetComponentInChildren<Text>();

			if (textField)
				textField.text = Localizer.Get(button.Label);
			
			var uGUIElement = UGUIEventListener.Get(buttonObject);
				// A pooled button keeps its listener, so the handler is taken off before it is added.
				uGUIElement.onPointerClick -= this.HandleButtonClickedEvent;
				uGUIElement.onPointerClick += this.HandleButtonClickedEvent;
				uGUIElement.Interactable = true;

			// Keyed by the instance so the shared click handler can find the callback that belongs
			// to the clicked object.
			this.buttonInstances[buttonObject] = button.Callback;

		}

		private void HandleButtonClickedEvent(GameObject go)
		{
			// Hide runs before the callback, so a callback that opens another dialog runs after
			// this one has started hiding.
			base.Hide();

			System.Action cachedAction;

			// An object missing from the map, or mapped to null, only closes the dialog.
			if (this.buttonInstances.TryGetValue(go, out cachedAction))
			{
				if (cachedAction != null)
					cachedAction();
			}
		}

		private void HandleCloseButtonClicked(GameObject go)
		{
			base.Hide();
		}

		private void CleanUp()
		{
			foreach (var instance in this.buttonInstances)
			{
				GameObjectPool.ReturnToPool(instance.Key);
			}

			this.buttonInstances.Clear();
		}
	}
}
