/*
 * Shows the choices of a story choice node as pooled image buttons and lets the player select one,
 * then confirm it. Entering a choice node rebuilds the buttons, shows the prompt text and hides
 * the confirm button. Clicking a button makes it the selection, dims the other buttons and shows
 * confirm. Confirming plays a sound and hands the choice to Runtime. A premium choice that has not
 * been bought first needs enough gems and a successful purchase request, sent while a progress
 * dialog is open. Buttons return to the pool on disable and before each rebuild.
 */
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Player;
using GarneNia.StorySystem;
using GarneNia.StorySystem.Choices;
using elbeRo.Audio;
using elbeRo.Pooling;
using elbeRo.Singleton;
using elbeRo.UI.Transition;
using elbeRo.UI.UGUI;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI.Dialogs.Story
{
	[AddComponentMenu("Raltarix/UI/Dialogs/UI: Image Choice Dialog")]
	public class ImageChoiceDialog : AbstractStoryView<ImageChoiceDialog>
	{
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private LayoutGroup choicesLayoutGroup;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject choiceButtonPrefab;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject premiumChoiceButtonPrefab;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private GameObject confirmButton;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private Text text;

		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		[Header("Sfx")]
		private AudioObject defaultChoiceSfx;
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private AudioObject premiumChoiceCorrectSfx;
		[SerializeField]
		[elbeRo.AssetVerifier.Attributes.VerifyNotNull]
		private AudioObject premiumChoiceNoGemsSfx;

		/// <summary>
		/// The currently selected button, or null when nothing is selected. Hide and every node
		/// exit clear it.
		/// </summary>
		private ImageChoiceButton selectedChoice;

		/// <summary>
		/// Buttons taken from the pool for the current choice node. ClearChoices returns them.
		/// </summary>
		private List<ImageChoiceButton> cachedChoices = new List<ImageChoiceButton>();

		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(confirmButton).onPointerClick += HandleConfirmButtonClickEvent;

			// Keeps the template objects inactive. Each pooled copy is activated explicitly in
			// AddDefaultChoice and AddPremiumChoice.
			choiceButtonPrefab.SetActive(false);
			premiumChoiceButtonPrefab.SetActive(false);
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			choiceButtonPrefab.SetActive(false);
			premiumChoiceButtonPrefab.SetActive(false);

			ActivateConfirmChoiceButton(false);
			ActiveChoiceText(false);
		}

		protected override void OnDisable()
		{
			base.OnDisable();

			// Every button goes back to the pool whenever the dialog is disabled.
			ClearChoices();
		}

		public override bool Hide(Action onComplete = null)
		{
			selectedChoice = null;
			return base.Hide(onComplete);
		}

		protected override void OnStoryNodeEnter(IStoryNode storyNode, IStoryNode lastNode, Action onCompleted)
		{
			base.OnStoryNodeEnter(storyNode, lastNode, onCompleted);

			if (storyNode is IChoiceNode)
			{
				UpdateChoices(storyNode as IChoiceNode);
				ActivateConfirmChoiceButton(false);
				ActiveChoiceText(true);
			}
		}

		protected override void OnStoryNodeExit(IStoryNode storyNode, IStoryNode nextNode, Action onCompleted)
		{
			selectedChoice = null;

			// When another choice node follows, the base view gets no callback. onCompleted then
			// waits until every current button has tweened out.
			if (nextNode is IChoiceNode)
			{
				base.OnStoryNodeExit(storyNode, nextNode, null);
				TweenChoicesOut(onCompleted);
			}
			else
			{
				base.OnStoryNodeExit(storyNode, nextNode, onCompleted);
			}
		}

		private void UpdateChoices(IChoiceNode choiceNode)
		{
			ClearChoices();

			for (int i = 0; i < choiceNode.NumChoices; i++)
			{
				IChoice choice = choiceNode.GetChoiceAt(i);
				ImageChoiceButton choiceButton = AddChoice(choice);

				// Staggers the entry animations by 0.1 seconds per index, so the third button (i =
				// 2) starts after 0.2 seconds.
				choiceButton.TweenIn(0.1f * i);
			}

			// selectedChoice was cleared on the previous node exit, so this normally passes null,
			// which highlights every button.
			HighlightSelection(selectedChoice);
			text.text = choiceNode.GetLocalizedText();
		}

		private void ClearChoices()
		{
			for (int i = 0; i < cachedChoices.Count; i++)
			{
				ImageChoiceButton choiceButton = cachedChoices[i];
				// Destroying the listener drops the click handlers this dialog added.
				// DestroyImmediate removes it at once rather than at the end of the frame, so a
				// button drawn again from the pool in the same UpdateChoices call does not keep
				// the old handlers.
				UGUIEventListener listener = choiceButton.cachedGameObject.GetComponent<UGUIEventListener>();
				if (listener != null)
				{
					GameObject.DestroyImmediate(listener);
				}
				GameObjectPool.ReturnToPool(choiceButton.cachedGameObject);
			}

			cachedChoices.Clear();
		}

		private ImageChoiceButton AddChoice(IChoice choice)
		{
			// Premium choices are built from the premium prefab, but both paths return an
			// ImageChoiceButton.
			if (choice is IPremiumChoice)
			{
				return AddPremiumChoice(choice as IPremiumChoice);
			}
			else
			{
				return AddDefaultChoice(choice);
			}
		}

		private ImageChoiceButton AddDefaultChoice(IChoice choice)
		{
			GameObject choiceButtonGameObject = GameObjectPool.Instantiate(choiceButtonPrefab, choicesLayoutGroup.transform);
			choiceButtonGameObject.SetActive(true);

			UGUIEventListener.Get(choiceButtonGameObject).onPointerClick += HandleChoiceButtonClickEvent;
			UGUIEventListener.Get(choiceButtonGameObject).Interactable = true;

			ImageChoiceButton result = choiceButtonGameObject.GetComponent<ImageChoiceButton>();
			result.SetChoice(choice);

			cachedChoices.Add(result);
			return result;
		}

		private ImageChoiceButton AddPremiumChoice(IPremiumChoice premiumChoice)
		{
			GameObject choiceButtonGameObject = GameObjectPool.Instantiate(premiumChoiceButtonPrefab, choicesLayoutGroup.transform);
			choiceButtonGameObject.SetActive(true);

			UGUIEventListener.Get(choiceButtonGameObject).onPointerClick += HandleChoiceButtonClickEvent;
			UGUIEventListener.Get(choiceButtonGameObject).Interactable = true;

			ImageChoiceButton result = choiceButtonGameObject.GetComponent<ImageChoiceButton>();
			result.SetChoice(premiumChoice);

			cachedChoices.Add(result);
			return result;
		}

		private void TweenChoicesOut(Action onCompleted)
		{
			// Counts down as each button's tween-out finishes, and the last callback runs
			// onCompleted. For example, three buttons go 3, 2, 1, 0 before it fires.
			int numButtons = cachedChoices.Count;

			for (int i = 0; i < cachedChoices.Count; i++)
			{
				ImageChoiceButton choiceButton = cachedChoices[i];
				choiceButton.TweenOut(delegate()
				{
					numButtons--;

					if ((numButtons == 0) && (onCompleted != null))
					{
						onCompleted();
					}
				});
			}

			// With no buttons the loop does nothing, so onCompleted is called here right away.
			if ((numButtons == 0) && (onCompleted != null))
			{
				onCompleted();
			}
		}

		private void HandleChoiceButtonClickEvent(GameObject button)
		{
			// The previous selection gets its click handler back so it can be chosen again. The
			// newly clicked button then loses its handlers, so clicking the current selection
			// again does nothing.
			if (selectedChoice)
			{
				UGUIEventListener.Get(selectedChoice.gameObject).onPointerClick += HandleChoiceButtonClickEvent;
			}

			UGUIEventListener.Get(button).onPointerClick = null;
			ImageChoiceButton choiceButton = button.GetComponent<ImageChoiceButton>();

			selectedChoice = choiceButton;
			HighlightSelection(choiceButton);
			ActivateConfirmChoiceButton(true);
		}

		private void HighlightSelection(ImageChoiceButton choiceButton)
		{
			ImageChoiceButton[] cachedButtons = choicesLayoutGroup.GetComponentsInChildren<ImageChoiceButton>();
			for (int i = 0; i < cachedButtons.Length; i++)
			{
				// A button stays highlighted when there is no selection or when it is the
				// selection itself. All other buttons are dimmed.
				cachedButtons[i].Highlight((choiceButton == null) || (choiceButton == cachedButtons[i]));
			}
		}

		private void HandleConfirmButtonClickEvent(GameObject button)
		{
			// A confirm click without a selection is ignored.
			if (selectedChoice != null)
			{
				ConfirmChoice(selectedChoice.Choice);
			}
		}

		protected void ConfirmChoice(IChoice choice)
		{
			if (choice is IPremiumChoice)
			{
				HandlePremiumChoiceSelected(choice as IPremiumChoice);
			}
			else
			{
				AudioManager.Play(defaultChoiceSfx);
				SelectChoice(selectedChoice.Choice);
			}
		}

		private void HandlePremiumChoiceSelected(IPremiumChoice choice)
		{
			if (choice.IsPurchased)
			{
				AudioManager.Play(defaultChoiceSfx);
				SelectChoice(choice);
			}
			else
			{
				TryPurchasePremiumChoice(choice);
			}
		}

		private void TryPurchasePremiumChoice(IPremiumChoice choice)
		{
			// Gems are checked locally before any request is sent. If there are too few, only the
			// sound and the message appear and the choice is not selected.
			if (LocalPlayer.Instance.HasEnoughCurrency(Currency.Gems, choice.GemCost))
			{
				AudioManager.Play(premiumChoiceCorrectSfx);
				ProgressDialog.Instance.Show();
				PurchasePremiumChoiceRequest request = new PurchasePremiumChoiceRequest(LocalPlayer.Instance, choice);
				// The lambda captures choice so the response handler knows which choice was
				// bought.
				RequestManager.SendRequest(request, (PurchasePremiumChoiceRequest finishedRequest) => HandlePurchasePremiumChoiceResponse(finishedRequest, choice));
			}
			else
			{
				AudioManager.Play(premiumChoiceNoGemsSfx);
				MessageUtility.ShowNotEnoughGemsMessage();
			}
		}

		private void HandlePurchasePremiumChoiceResponse(PurchasePremiumChoiceRequest request, IPremiumChoice choice)
		{
			// The progress dialog closes on both outcomes. The choice is selected only on success,
			// and on error the dialog stays open so the player can try again.
			ProgressDialog.Instance.Hide();

			if (!request.HasError)
			{
				SelectChoice(choice);
			}
			else
			{
				MessageUtility.ShowGenericBaaSError();
			}
		}

		private void ActivateConfirmChoiceButton(bool active)
		{
			confirmButton.SetActive(active);
		}

		private void ActiveChoiceText(bool active)
		{
			text.gameObject.SetActive(active);
		}

		private void SelectChoice(IChoice choice)
		{
			// Sends the choice argument, so the result does not depend on the current selection.
			Runtime.SelectChoice(choice);
			// Hiding confirm after the choice is sent stops it from being confirmed a second time.
			ActivateConfirmChoiceButton(false);
		}
	}
}
