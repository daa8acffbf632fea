/*
 * Offers three ways to reset progress for the episode shown. The first resets only the episode and
 * charges its ResetCost in tickets. The second, after confirmation, charges one ticket and resets
 * the episode's season and every later season. The third, after confirmation, resets all seasons
 * without any charge. UpdateDataInternal fills in the thumbnail, title and cost, and decides which
 * reset buttons are visible from the unlock and playable state of the current and next episodes.
 */
namespace GarneNia.UI.Dialogs
{
	using UnityEngine;
	using UnityEngine.UI;
	using elbeRo.AssetVerifier.Attributes;
	using elbeRo.Extensions;
	using elbeRo.UI.UGUI;
	using GarneNia.Player;
	using elbeRo.Singleton;
	using GarneNia.Platform.Ads;
	using GarneNia.Platform.BaaS.Requests;
	using StoryTime.StoryStateMachine;
	using GarneNia.Extensions;
	using GarneNia.UI.Dialogs.IAP;
	using elbeRo.Pooling;

	[AddComponentMenu("Raltarix/UI/Dialogs/Dialog: Story Reset")]
	public class StoryResetDialog : AbstractEpisodeDialog<StoryResetDialog>
	{
		#region inspector Values
		/// <summary>
		/// These four localization keys are resolved with GetLocalized for the full-restart
		/// confirmation box.
		/// </summary>
		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string restartTitle = "Button.Restart.Title";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string restartContent = "Button.Restart.Content";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string restartConfirm = "Button.Restart.Confirm";

		[SerializeField]
		[VerifyNotNullOrEmpty]
		private string restartCancel = "Button.Restart.Cancel";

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
		[Header("Misc")]
		private GameObject resetEpisodeButton;
		[SerializeField]
		[VerifyNotNull]
		private GameObject resetStoryButton;
		[SerializeField]
		[VerifyNotNull]
		private GameObject resetShowButton;

		[SerializeField]
		[VerifyNotNull]
		private Text resetEpisodeCostsText;

		[SerializeField]
		[VerifyNotNull]
		private RawImage storyImage;

		[SerializeField]
		[VerifyNotNull]
		private Text storyNameText;
		#endregion

		#region Animator
		private TicketsTextAnimator TicketsTextAnimator { get; set; }

		private GemsTextAnimator GemsTextAnimator { get; set; }
		#endregion

		protected override void OnAwake()
		{
			base.OnAwake();
			
			// The episode, show and shop buttons are subscribed unconditionally; only
			// resetStoryButton is guarded.
			UGUIEventListener.Get(resetEpisodeButton).onPointerClick += HandleResetEpisodeButtonClickEvent;

			if (resetStoryButton)
			{
				UGUIEventListener.Get(resetStoryButton).onPointerClick += HandleResetDayButtonClickEvent;
			}

			UGUIEventListener.Get(resetShowButton).onPointerClick += HandleRestartShowButtonClickEvent;
			UGUIEventListener.Get(shopGemsButton).onPointerClick += HandleShopGemsButtonClickEvent;
			UGUIEventListener.Get(shopTicketsButton).onPointerClick += HandleShopTicketsButtonClickEvent;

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
		}

		protected override void UpdateDataInternal()
		{
			// The cost text is prefixed with "x" followed by the formatted ResetCost.
			resetEpisodeCostsText.text = "x" + CurrentEpisode.ResetCost.ToCredits();
			storyImage.ApplyTexture(CurrentEpisode.ImageThumbnail);
			storyNameText.text = CurrentEpisode.Title;

			// Show reset buttons only if the episode has been played
			// and is available, unlocked and playable
			if (CurrentEpisode != null)
			{
				var storyRecord = CurrentEpisode.PlayerEpisodeRecord;
				// The base condition needs a player record for the episode, and the episode must
				// be available, unlocked and playable.
				var showResetButtons = storyRecord != null
					&& CurrentEpisode.Available
					&& CurrentEpisode.IsEpisodeUnlocked
					&& CurrentEpisode.IsEpisodePlayable;

				// Hide if this is the first day of the first episode
				resetStoryButton.SetActive(showResetButtons && CurrentEpisode.ParentStory.StoryNumber > 0);

				// Hide if the next episode is also unlocked and playable
				var nextEpisode = CurrentEpisode.NextEpisode;
				var nextEpisodeIsPlayable = nextEpisode != null && nextEpisode.Available && nextEpisode.IsEpisodeUnlocked && nextEpisode.IsEpisodePlayable;
				// The narrowing applies only to the episode reset button; resetStoryButton was
				// already set from the unnarrowed value. For example, if the next episode is
				// available, unlocked and playable, the episode reset is hidden but the story
				// reset may still show.
				showResetButtons &= !nextEpisodeIsPlayable;

				resetEpisodeButton.SetActive(showResetButtons);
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

		private void HandleResetEpisodeButtonClickEvent(GameObject button)
		{
			// The ticket balance is checked before any request, so a short balance only shows a
			// message.
			var hasEnoughTickets = LocalPlayer.Instance.HasEnoughTickets(CurrentEpisode.ResetCost);
			if (hasEnoughTickets)
			{
				SetInteractable(false);
				// Input is blocked until the callback runs; a failed reset leaves the dialog open.
				LocalPlayer.Instance.ResetEpisode(CurrentEpisode, (success) =>
				{
					SetInteractable(true);

					if (success)
					{
						Hide();
					}
				});
			}
			else
			{
				MessageUtility.ShowNotEnoughTicketsMessage();
			}
		}

		private void HandleResetDayButtonClickEvent(GameObject button)
		{
			// ResetDays runs only from the confirm button; the cancel callback is null.
			MessageBoxDialog.Instance.Show(
				"Dialog.StoryReset.Dialog.Label".GetLocalized(),
				"Dialog.StoryReset.Dialog.Content".GetLocalized(),
				// Confirm Button
				new MessageBoxDialog.ButtonCallback("Dialog.StoryReset.Dialog.Confirm".GetLocalized(), ResetDays),
				// Cancel Button
				new MessageBoxDialog.ButtonCallback("Dialog.StoryReset.Dialog.Cancel".GetLocalized(), null)
			);
		}

		private void ResetDays()
		{
			ISeason season;
			// If no season is found for the record's story, nothing happens and no message is
			// shown.
			if (StoryDatabase.TryGetSeason(CurrentEpisode.PlayerEpisodeRecord.StoryController, out season))
			{
				var hasEnoughTickets = LocalPlayer.Instance.HasEnoughTickets(1);
				if (hasEnoughTickets)
				{
					// The ticket is removed first; seasons are reset only when the request returns
					// without an error, otherwise a generic error message is shown and the dialog
					// stays open.
					RequestManager.SendRequest(new RemoveCurrencyBalanceRequest(LocalPlayer.Instance, Currency.Tickets, 1), r =>
					{
						if (!r.HasError)
						{
							// Resets the found season and then each following season until
							// GetNextSeason returns null. For example, with seasons A, B and C and
							// the episode in B, B and C are reset and A is kept.
							while (season != null)
							{
								LocalPlayer.Instance.ResetSeason(season);
								season = StoryDatabase.GetNextSeason(season);
							}
							Hide();
						}
						else
						{
							MessageUtility.ShowGenericBaaSError();
						}
					});
				}
				else
				{
					MessageUtility.ShowNotEnoughTicketsMessage();
				}
			}
		}

		private void HandleRestartShowButtonClickEvent(GameObject button)
		{
			var okAction = new MessageBoxDialog.ButtonCallback(restartConfirm.GetLocalized(), () =>
			{
				// The pooled list is disposed when the using block ends.
				using (var seasons = CachedList<ISeason>.Get())
				{
					StoryDatabase.GetSeasons(seasons);

					// Every season from the database is reset, with no ticket check or charge.
					for (int i = 0, imax = seasons.Count; i < imax; i++)
					{
						LocalPlayer.Instance.ResetSeason(seasons[i]);
					}
				}
			});
			var cancelAction = new MessageBoxDialog.ButtonCallback(restartCancel.GetLocalized(), () =>
			{
			});
			MessageBoxDialog.Instance.Show(restartTitle.GetLocalized(), restartContent.GetLocalized(), okAction, cancelAction);
			// The dialog hides right after the message box opens, so the reset or cancel runs from
			// the message box after this dialog has closed.
			Hide();
		}
	}
}
