/*
 * Shows an episode's thumbnail and title with start and reset buttons. Start opens the unlock
 * dialog for the same episode and hides this one; reset opens the reset dialog without hiding this
 * one.
 */
namespace GarneNia.UI.Dialogs
{
	using UnityEngine;
	using UnityEngine.UI;
	using elbeRo.AssetVerifier.Attributes;
	using elbeRo.Extensions;
	using elbeRo.UI.UGUI;
	using elbeRo.Singleton;

	[AddComponentMenu("Raltarix/UI/Dialogs/Dialog: Story Start")]
	public class StoryStartDialog : AbstractEpisodeDialog<StoryStartDialog>
	{
		#region Inspector Values
		[SerializeField]
		[VerifyNotNull]
		private RawImage storyImage;

		[SerializeField]
		[VerifyNotNull]
		private GameObject startButton;
		[SerializeField]
		[VerifyNotNull]
		private GameObject resetButton;

		[SerializeField]
		[VerifyNotNull]
		private Text storyNameText;
		#endregion

		protected override void OnAwake()
		{
			base.OnAwake();

			UGUIEventListener.Get(startButton).onPointerClick += HandleStartButtonClickEvent;
			UGUIEventListener.Get(resetButton).onPointerClick += HandleResetButtonClickEvent;
		}

		protected override void UpdateDataInternal()
		{
			storyImage.ApplyTexture(CurrentEpisode.ImageThumbnail);
			storyNameText.text = CurrentEpisode.Title;
		}

		private void HandleStartButtonClickEvent(GameObject button)
		{
			StoryUnlockDialog.Instance.Show(CurrentEpisode);
			Hide();
		}

		private void HandleResetButtonClickEvent(GameObject button)
		{
			// This dialog stays open, so it is visible again when the reset dialog closes.
			StoryResetDialog.Instance.Show(CurrentEpisode);
		}
	}
}
