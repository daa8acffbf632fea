/*
 * Extends the story choice view with premium choices and autoplay. Ordinary choices, and premium
 * choices already purchased, play the default sound and go straight to the base selection. An
 * unpurchased premium choice checks the player's gems and tickets, optionally shows an ad, sends a
 * purchase request and selects only if the request succeeds. The completed callback receives false
 * whenever a purchase is refused or fails. With autoplay active, entering a node starts a
 * coroutine that picks a choice after a delay; exiting the node stops it.
 */
using GarneNia.Platform.Ads;
using GarneNia.Platform.BaaS.Requests;
using GarneNia.Player;
using GarneNia.StorySystem.Choices;
using GarneNia.StorySystem.Nodes;
using GarneNia.UI;
using GarneNia.UI.Dialogs.Story;
using elbeRo.Audio;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Choices;
using StoryTime.StoryStateMachine.Nodes;
using System;
using System.Collections;
using GarneNia.UI.Dialogs;
using UnityEngine;
using UnityEngine.Advertisements;
using Math = System.Math;

namespace GarneNia.StorySystem.Views
{
	[AddComponentMenu( "GarneNia/StorySystem/View/View: Story Choice View" )]
	public class ChoiceView : StoryTime.StoryStateMachine.View.ChoiceView
	{
		#region Variables

		//---------------------------------------------------------------------
		// Editor Serialized Variables
		//---------------------------------------------------------------------

		[SerializeField]
		[VerifyNotNull]
		private GameObject premiumChoiceButton;

		[SerializeField]
		[VerifyNotNull]
		private AudioObject defaultChoiceSfx;

		[SerializeField]
		[VerifyNotNull]
		private AudioObject premiumChoiceCorrectSfx;

		[SerializeField]
		[VerifyNotNull]
		private AudioObject premiumChoiceNoGemsSfx;

		#endregion


		#region MonoBehaviour Functions

		protected override void OnEnable()
		{
			base.OnEnable();

			// GetChoicePrefab returns this object for premium choices; it is deactivated each time
			// the view is enabled.
			premiumChoiceButton.SetActive( false );
		}
		#endregion


		#region Helper Methods

		protected override GameObject GetChoicePrefab( StoryTime.StoryStateMachine.Choices.IChoice choice )
		{
			if( choice is IPremiumChoice )
			{
				return premiumChoiceButton;
			}

			return base.GetChoicePrefab( choice );
		}

		protected override void SelectChoice( StoryTime.StoryStateMachine.Choices.IChoice choice, Action<bool> completed )
		{
			if( choice is IPremiumChoice )
			{
				HandlePremiumChoiceSelected( choice as IPremiumChoice, completed );
			}
			else
			{
				AudioManager.Play( defaultChoiceSfx );

				base.SelectChoice( choice, completed );
			}
		}

		private void HandlePremiumChoiceSelected( IPremiumChoice choice, Action<bool> completed )
		{
			if( choice.IsPurchased )
			{
				AudioManager.Play( defaultChoiceSfx );

				base.SelectChoice( choice, completed );
			}
			else
			{
				TryPurchasePremiumChoice( choice, completed );
			}
		}

		private void TryPurchasePremiumChoice( IPremiumChoice choice, Action<bool> completed )
		{
			bool playerHasEnoughGems = LocalPlayer.Instance.HasEnoughCurrency( Currency.Gems, choice.GemCost );
			bool playerHasEnoughTickets = LocalPlayer.Instance.HasEnoughCurrency( Currency.Tickets, choice.TicketCost );

			// Both currencies must suffice. When both are short, only the gems message is shown.
			if( !playerHasEnoughGems || !playerHasEnoughTickets )
			{
				AudioManager.Play( premiumChoiceNoGemsSfx );
				
				if (!playerHasEnoughGems)
				{
					MessageUtility.ShowNotEnoughGemsMessage();
				}
				else if (!playerHasEnoughTickets)
				{
					MessageUtility.ShowNotEnoughTicketsMessage();
				}
				
				completed?.Invoke( false );
			}
			else if( choice.WatchAdToUnlock )
			{
				// The ad result is not read; the purchase request is sent whenever the ad callback
				// runs.
				AdsManager.ShowUnityAd( ( result ) =>
				{
					PurchaseChoice( choice, completed );
				}, null, AdPlayType.kPlayOnlyIfPlayerHasAds );
			}
			else
			{
				PurchaseChoice( choice, completed );
			}
		}

		private void PurchaseChoice( IPremiumChoice choice, Action<bool> completed )
		{
			AudioManager.Play( premiumChoiceCorrectSfx );

			// The progress dialog stays up until HandlePurchasePremiumChoiceResponse hides it, on
			// success or error alike.
			ProgressDialog.Instance.Show();

			PurchasePremiumChoiceRequest purchasePremiumChoiceRequest = new PurchasePremiumChoiceRequest( LocalPlayer.Instance, choice );

			RequestManager.SendRequest( purchasePremiumChoiceRequest, ( request ) =>
			{
				HandlePurchasePremiumChoiceResponse( request, choice, completed );
			} );
		}

		private void HandlePurchasePremiumChoiceResponse( PurchasePremiumChoiceRequest request, IPremiumChoice choice, Action<bool> completed )
		{
			ProgressDialog.Instance.Hide();

			if( !request.HasError )
			{
				base.SelectChoice( choice, completed );
			}
			else
			{
				MessageUtility.ShowGenericBaaSError();

				completed?.Invoke( false );
			}
		}

		#endregion

		#region Autoplay

		public override void OnStoryNodeEnter(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
		{
			base.OnStoryNodeEnter(node, lastNode, onCompleted);
			
			// Autoplay runs only when choices are not set to stop the story and the acceleration
			// value is above zero.
			if (!StoryRuntimeSettings.Instance.StopAtChoices && StoryRuntimeSettings.Instance.StoryAccelerationValue > 0f)
			{
				AutoSelectChoiceCoroutine = StartCoroutine(WaitThenChooseChoice());
			}
		}

		public override void OnStoryNodeExit(IStoryNode node, IStoryNode lastNode, Action onCompleted = null)
		{
			base.OnStoryNodeExit(node, lastNode, onCompleted);
			
			if (AutoSelectChoiceCoroutine != null)
			{
				StopCoroutine(AutoSelectChoiceCoroutine);
			}
		}

		private IEnumerator WaitThenChooseChoice()
		{
			// WaitForSeconds uses scaled time, so the two-second delay follows Time.timeScale.
			yield return new WaitForSeconds(2f);
			var choices = gameObject.GetComponentsInChildren<TextChoiceButton>();
			// Clamps the configured index to the last button. With DefaultChoiceIndex 3 and two
			// buttons, Math.Min(3, 1) picks the second button.
			var index = Math.Min(StoryRuntimeSettings.Instance.DefaultChoiceIndex, choices.Length - 1);

			// Goes through this class's SelectChoice, so a premium choice still takes the purchase
			// path.
			SelectChoice(choices[index].Choice, null);
		}
		
		private Coroutine AutoSelectChoiceCoroutine { get; set; }

		#endregion
	}
}
