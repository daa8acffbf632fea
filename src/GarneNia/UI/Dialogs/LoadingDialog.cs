/*
 * LoadingDialog shows a timed loading screen and then starts an episode. Show resets the timer and
 * the started flag, stores the episode, opens the dialog and turns off the "StoryHub" menu at
 * once. UpdateDataInternal fills the story name, the thumbnail and the background taken from the
 * story's RaltarixStoryExtension. Update advances the timer in unscaled time, so a zero time scale
 * does not stall it, and after fakeLoadingTime asks LocalPlayer to start the episode, hiding the
 * dialog from its callback. PerformDefaultAction does nothing, so the default action cannot close
 * it.
 */
using UnityEngine.UI;
using elbeRo.Localization;
using elbeRo.Singleton;
using GarneNia.StorySystem;
using GarneNia.Platform.Data;
using GarneNia.Player;
using AssetSystem;
using GarneNia.Player.Requests;
using elbeRo.UI.Window;
using System;
using UnityEngine;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;

namespace GarneNia.UI.Dialogs
{
    [AddComponentMenu("GarneNia/UI/Dialogs/UI: Loading Dialog")]
	public sealed class LoadingDialog : AbstractDialog<LoadingDialog>
	{
		#region Texts

		[SerializeField, VerifyNotNull]
		private Text textLabel = null;

		[SerializeField, VerifyNotNull]
		private Slider progressBar = null;

		[SerializeField, VerifyNotNull]
		private Text progressPercentage = null;

		#endregion

		#region Metadata

		[SerializeField, VerifyNotNull]
		private Text storyNameText = null;

		#endregion

		#region Images

		[SerializeField, VerifyNotNull]
		private RawImage backgroundImage = null;

		[SerializeField, VerifyNotNull]
		private RawImage storyImage = null;

		#endregion

		/// <summary>
		/// Seconds since Show, counted with unscaled delta time.
		/// </summary>
		private float time = 0F;

		private bool episodeStarted = false;

		/// <summary>
		/// Length of the progress bar's run: after 1 second the progress is 0.5, after 2 seconds
		/// 1.0.
		/// </summary>
		private float fakeLoadingTime = 2.0F;

		private EpisodeMetadata Episode { get; set;}

		protected override void Update ()
		{
			base.Update ();

			this.time += Time.unscaledDeltaTime;

			// This check repeats every frame until the dialog is hiding, so the started flag makes
			// sure StartEpisode is called only once per show.
			if (this.time >= this.fakeLoadingTime && !this.IsHiding && !this.episodeStarted)
			{
				//its time to start the episode!
				this.episodeStarted = true;
				LocalPlayer.Instance.StartEpisode(this.Episode,
					() => { Hide(); });
			}

			// The ratio keeps growing past 1, but the Slider clamps its value to its range, so 1.5
			// at 3 seconds shows as the maximum.
			this.UpdateProgress(this.time / this.fakeLoadingTime);

		}

		private void UpdateProgress(float progress) {
			this.progressBar.value = progress;
			this.progressPercentage.text = this.progressBar.value.ToStringPercentage();
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		/// <param name="episode">Episode to load</param>
		/// <param name="loadingFinished">Callback that is invoked when the loading finished</param>
		public void Show(EpisodeMetadata episode, Action loadingFinished = null)
		{
			this.time = 0F;
			this.episodeStarted = false;
			this.Episode = episode;
			
			this.UpdateProgress(0F);
			
			//Show loading screen
			this.ShowInternal(loadingFinished, null);
			
			MenuManager.Instance.DeactivateMenuImmediately("StoryHub");
		}

		private void LoadingOperation_OnStatusChanged(IPlayerOperation obj)
		{
			// Shows the smaller of the time ratio and the operation's progress: 0.8 elapsed with
			// 0.3 reported gives 0.3.
			this.UpdateProgress(Math.Min(this.time / this.fakeLoadingTime, obj.Progress));
		}

		protected override void PerformDefaultAction()
		{
			//prevent closing the loading dialog
		}

		protected override void UpdateDataInternal()
		{
			this.storyNameText.text = this.Episode.Title;
			this.storyImage.ApplyTexture(this.Episode.ImageThumbnail, false, false);

			// LoadOrCreateRecord supplies the story record whose controller holds the loading
			// background.
			var storyRecord = LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(this.Episode);

			var storyController = storyRecord.StoryController.GetBehaviour<RaltarixStoryExtension>();

			this.backgroundImage.ApplyTexture(storyController.LoadingScreenBackground, false, false);
		}
	}
}
