namespace GooglePlayGames.BasicApi.Video
{
	/// <summary>
	/// Video capture overlay state listener. Implement the
	/// <see cref="OnCaptureOverlayStateChanged"/> method to be notified
	/// about changes to the state of the video capture overlay.
	/// </summary>
	public interface CaptureOverlayStateListener
	{
		/// <summary>
		/// Raised when the video capture overlay state changes.
		/// </summary>
		/// <param name="overlayState">Overlay state.</param>
		void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
	}
}
