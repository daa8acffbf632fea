/*
 * Shows the end-of-episode screen: the gem reward, the player's gem and ticket balances, and the
 * buttons for the next episode or for watching an ad. ShowInternal sends a request to redeem the
 * episode's gem reward before the base dialog is shown. UpdateDataInternal reads the episode's
 * inventory item to set FirstTimeCompleting, then rebuilds the reward text and the button
 * visibility from it. The two ad handlers mark the item as ad-watched, send currency and replenish
 * requests, and call UpdateDataInternal again so the dialog switches to its post-ad state.
 * OnDisable clears FirstTimeCompleting, so every opening recomputes it.
 */
namespace GarneNia.UI.Dialogs
{
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.Serialization;
	using System.Text;
	using StoryTime.StoryStateMachine;
	using GarneNia.StorySystem;
	using GarneNia.Player;
	using GarneNia.Platform.Data;
	using elbeRo.UI.UGUI;
	using elbeRo.Singleton;
	using elbeRo.AssetVerifier.Attributes;
	using GarneNia.Platform.BaaS.Requests;
	using GarneNia.Extensions;
	using GarneNia.Platform.Ads;
	using GarneNia.UI.Dialogs.IAP;

	[AddComponentMenu("Raltarix/UI/Dialogs/Dialog: Story Finish")]
	public class StoryFinishDialog : AbstractEpisodeDialog<StoryFinishDialog>
	{
		#region Inspector Values
		[SerializeField]
		[VerifyNotNull]
		[Header("Gems")]
		private GameObject shopGemsButton;
		[SerializeField]
		[VerifyNotNull]
		private Text gems;
		[SerializeField]
		[VerifyNotNull]
		[Header("Tickets")]
		private GameObject shopTicketsButton;
		[SerializeField]
		[VerifyNotNull]
		private Text tickets;
		[SerializeField]
		[VerifyNotNull]
		[Header("Rewards")]
		private GameObject rewardContainer;
		[SerializeField]
		[VerifyNotNull]
		private Text gemsRewardText;
		[SerializeField]
		[VerifyNotNull]
		private Text descriptionText;
		[SerializeField]
		[VerifyNotNull]
		[Header("Episode Buttons")]
		private GameObject episodeButtonsContainer;
		[SerializeField]
		[VerifyNotNull]
		[FormerlySerializedAs("nextEpisodeButton")]
		private GameObject unlockAndPlayEpisodeButton;
		[SerializeField]
		[VerifyNotNull]
		private Text nextEpisodeCostsText;
		[SerializeField]
		[VerifyNotNull]
		private GameObject playNextEpisodeButton;
		[SerializeField]
		[VerifyNotNull]
		private GameObject doubleRewardButton;
		[SerializeField]
		[VerifyNotNull]
		[Header("Yes/Close Buttons")]
		private GameObject yesNoButtonsContainer;
		[SerializeField]
		[VerifyNotNull]
		private GameObject yesButton;
		[SerializeField]
		[VerifyNotNull]
		private GameObject cancelButton;
		#endregion

		#region Animator
		private TicketsTextAnimator TicketsTextAnimator { get; set; }

		private GemsTextAnimator GemsTextAnimator { get; set; }
		#endregion

		/// <summary>
		/// Shared by UpdateRewardSection, UpdateButtonsSection and HandleYesButtonClickEvent; it is
		/// only valid after UpdateDataInternal has run during the current enable cycle.
		/// </summary>
		private bool FirstTimeCompleting { get; set; }

		protected override void OnAwake()
		{
			base.OnAwake();

			// These two buttons are subscribed without a check; the rest are guarded by Unity's
			// object-to-bool conversion, which is false for unassigned or destroyed objects.
			UGUIEventListener.Get(unlockAndPlayEpisodeButton).onPointerClick += HandleUnlockNextEpisodeButtonClickEvent;
			UGUIEventListener.Get(playNextEpisodeButton).onPointerClick += HandlePlayNextEpisodeButtonClickEvent;
			if (doubleRewardButton)
			{
				UGUIEventListener.Get(doubleRewardButton).onPointerClick += HandleDoubleRewardButtonClickEvent;
			}
			if (yesButton)
			{
				UGUIEventListener.Get(yesButton).onPointerClick += HandleYesButtonClickEvent;
			}
			if (cancelButton)
			{
				UGUIEventListener.Get(cancelButton).onPointerClick += HandleCancelButtonClickEvent;
			}
			if (shopGemsButton)
			{
				UGUIEventListener.Get(shopGemsButton).onPointerClick += HandleShopGemsButtonClickEvent;
			}
			if (shopTicketsButton)
			{
				UGUIEventListener.Get(shopTicketsButton).onPointerClick += HandleShopTicketsButtonClickEvent;
			}

			// OnEnable uses these animators without a null check, so they must already exist when
			// it runs.
			TicketsTextAnimator = new TicketsTextAnimator(tickets, 0.05f);
			GemsTextAnimator = new GemsTextAnimator(gems, 0.05f);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			TicketsTextAnimator.HookEvents();
			TicketsTextAnimator.Continue();
			GemsTextAnimator.HookEvents();
			GemsTextAnimator.Continue();
		}

		void OnDisable()
		{
			// Null-guarded because OnDisable can run when the animators were never created.
			if (TicketsTextAnimator != null)
			{
				TicketsTextAnimator.UnHookEvents();
				TicketsTextAnimator.Pause();
			}
			if (GemsTextAnimator != null)
			{
				GemsTextAnimator.UnHookEvents();
				GemsTextAnimator.Pause();
			}
			FirstTimeCompleting = false;
		}

		protected override bool ShowInternal(System.Action onCompleted = null, System.Action onHide = null)
		{
			// The redeem request goes out only when the item exists and its reward is not yet
			// marked redeemed; it is sent before the base show.
			TryRedeemEpisodeReward();

			return base.ShowInternal(onCompleted, onHide);
		}

		protected override void UpdateDataInternal()
		{
			var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);
			// A missing inventory item counts as a first completion. For example, no item gives
			// true, and an item with RewardRedeemed = true gives false.
			FirstTimeCompleting = item != null ? !item.RewardRedeemed : true;

			UpdateRewardSection();
			UpdateButtonsSection();
		}

		private void UpdateRewardSection()
		{
			var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);
			// Without an inventory item, no ad is offered, even though FirstTimeCompleting is true
			// in that case.
			var canWatchAd = item != null ? !item.AdWatched : false;

			var hasEnoughTickets = LocalPlayer.Instance.HasEnoughTickets(1);
			UpdateRewardGems(FirstTimeCompleting, CurrentEpisode.RewardGems);
			// Three outcomes: a first completion with an ad available offers a doubled reward
			// (plus faster tickets when the player has no ticket); a repeat completion with an ad
			// available offers only faster tickets; no ad available means the reward is already
			// received.
			if (canWatchAd)
			{
				if (FirstTimeCompleting)
				{
					descriptionText.text = !hasEnoughTickets ? "Watch an ad to double your reward and get tickets faster?" : "Watch an ad to double your reward?";
				}
				else
				{
					descriptionText.text = "Get tickets faster?";
				}
			}
			else
			{
				descriptionText.text = "You've received your reward for this episode.";
			}
		}

		/// <summary>
		/// The show flag only toggles the container; the text is rebuilt either way. For example,
		/// rewardGems = 1 ends in "GEM", and any other value, including 0, ends in "GEMS".
		/// </summary>
		private void UpdateRewardGems(bool show, int rewardGems)
		{
			rewardContainer.SetActive(show);

			var builder = new StringBuilder("+");
			builder.Append(rewardGems.ToCredits());
			builder.Append(" ");
			builder.Append(rewardGems == 1 ? "GEM" : "GEMS");
			gemsRewardText.text = builder.ToString();
		}

		private void UpdateButtonsSection()
		{
			var nextEpisode = CurrentEpisode.NextEpisode;
			var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);
			var canWatchAd = item != null ? !item.AdWatched : false;

			var hasEnoughTickets = LocalPlayer.Instance.HasEnoughTickets(1);

			// The episode buttons need at least one ticket; the yes/no container below is the
			// exact complement, so exactly one of the two groups is visible.
			episodeButtonsContainer.SetActive(hasEnoughTickets);

			if (nextEpisode != null)
			{
				// Loads or creates the player's record for the next episode before its unlocked
				// state is read below.
				LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(nextEpisode);
				// For an available next episode, exactly one of unlock-and-play and play is shown,
				// depending on IsEpisodeUnlocked; for an unavailable one, neither is shown.
				unlockAndPlayEpisodeButton.SetActive(!nextEpisode.IsEpisodeUnlocked && nextEpisode.Available);
				playNextEpisodeButton.SetActive(nextEpisode.IsEpisodeUnlocked && nextEpisode.Available);
				nextEpisodeCostsText.text = nextEpisode.Cost.ToCredits();
			}
			else
			{
				unlockAndPlayEpisodeButton.SetActive(false);
				playNextEpisodeButton.SetActive(false);
			}

			// The double-reward offer needs all three conditions, so a repeat completion or a
			// player without tickets never sees it.
			doubleRewardButton.SetActive(FirstTimeCompleting && hasEnoughTickets && canWatchAd);
			
			yesNoButtonsContainer.SetActive(!hasEnoughTickets);

			// This button sits inside the yes/no container, so it is visible only when an ad is
			// available and the player has no ticket.
			yesButton.SetActive(canWatchAd);
		}

		private bool TryGetNextEpisode(IStoryController episode, out IStoryController nextEpisode)
		{
			nextEpisode = null;

			ISeason season;

			if (StoryDatabase.TryGetSeason(episode, out season))
			{
				nextEpisode = season.GetNextStory(episode);

				return nextEpisode != null;
			}

			return false;
		}

		/// <summary>
		/// A null item or an already redeemed reward sends nothing.
		/// </summary>
		private void TryRedeemEpisodeReward()
		{
			var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);

			if (item != null && !item.RewardRedeemed)
			{
				RequestManager.SendRequest(new RedeemEpisodeRewardRequest(LocalPlayer.Instance, item, CurrentEpisode.RewardGems));
			}
		}

		private void HandleUnlockNextEpisodeButtonClickEvent(GameObject button)
		{
			var nextEpisode = CurrentEpisode.NextEpisode;

			if (nextEpisode != null)
			{
				// Input stays disabled until the unlock callback runs. On failure, the dialog
				// stays open and interactable; on success, it hides and the loading dialog starts
				// the next episode.
				SetInteractable(false);
				LocalPlayer.Instance.UnlockEpisode(nextEpisode, (success) =>
				{
					SetInteractable(true);

					if (success)
					{
						Hide();
						LoadingDialog.Instance.Show(nextEpisode);
					}
				});
			}
			else
			{
				// With no next episode, the button just closes the dialog.
				Hide();
			}
		}

		private void HandlePlayNextEpisodeButtonClickEvent(GameObject button)
		{
			var nextEpisode = CurrentEpisode.NextEpisode;

			if (nextEpisode != null)
			{
				Hide();
				LoadingDialog.Instance.Show(nextEpisode);
			}
		}

		private void HandleShopGemsButtonClickEvent(GameObject button)
		{
			IAPShopDialog.Instance.Show("gems");
		}

		private void HandleShopTicketsButtonClickEvent(GameObject button)
		{
			IAPShopDialog.Instance.Show("tickets");
		}

		private void HandleDoubleRewardButtonClickEvent(GameObject button)
		{
			// Any result other than Failed, including Skipped, is treated as watched and granted.
			AdsManager.ShowUnityAd((result) =>
			{
				if (result != UnityEngine.Advertisements.ShowResult.Failed)
				{
					// The item is dereferenced without a check; the button is only visible when
					// canWatchAd is true, which requires a non-null item.
					var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);
					item.AdWatched = true;
					RequestManager.SendRequest(new GarneNia.Platform.BaaS.Request.ModifyTicketReplenishTime(LocalPlayer.Instance, 0, item));
					// Adds RewardGems again on top of the amount sent by the redeem request, which
					// doubles the reward.
					RequestManager.SendRequest(new AddCurrencyBalanceRequest(LocalPlayer.Instance, Player.Currency.Gems, CurrentEpisode.RewardGems));
					// With AdWatched now true, canWatchAd becomes false, so the description and
					// buttons switch to the received state. The next line then forces the reward
					// container visible even if FirstTimeCompleting was recomputed as false.
					UpdateDataInternal();
					UpdateRewardGems(true, CurrentEpisode.RewardGems);
				}
			}, "episodeComplete", AdPlayType.kForceAdToPlay);
		}

		private void HandleYesButtonClickEvent(GameObject button)
		{
			AdsManager.ShowUnityAd((result) =>
			{
				if (result != UnityEngine.Advertisements.ShowResult.Failed)
				{
					var item = GarneNia.Platform.EconomySettings.Instance.GetPlayerInventoryItem<EpisodePlayerInventoryItem>(CurrentEpisode.ItemKey);
					item.AdWatched = true;
					// Unlike the double-reward handler, this call passes no 0 argument.
					RequestManager.SendRequest(new GarneNia.Platform.BaaS.Request.ModifyTicketReplenishTime(LocalPlayer.Instance, item));
					// Only reward gems if it's the first time
					if (FirstTimeCompleting)
					{
						RequestManager.SendRequest(new AddCurrencyBalanceRequest(LocalPlayer.Instance, Player.Currency.Gems, CurrentEpisode.RewardGems));
					}
					
					// FirstTimeCompleting is recomputed here, so the check below reads the
					// refreshed value rather than the one checked above.
					UpdateDataInternal();
					if (FirstTimeCompleting)
					{
						UpdateRewardGems(true, CurrentEpisode.RewardGems);
					}
				}
			}, "episodeComplete", AdPlayType.kForceAdToPlay);
		}

		private void HandleCancelButtonClickEvent(GameObject button)
		{
			Hide();
		}
	}
}
