/*
 * Play Games enums for popup gravity and video capture, all with explicit values. Unknown is -1
 * wherever it appears.
 */
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames.BasicApi.Quests;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Video;

namespace GooglePlayGames.BasicApi
{
	public enum Gravity
	{
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1
	}

	public enum VideoCaptureMode
	{
		/// <summary>
		/// default(VideoCaptureMode) is 0, which is File rather than Unknown, and the default of
		/// VideoQualityLevel is likewise SD.
		/// </summary>
		Unknown = -1,
		File = 0,
		Stream = 1
	}

	public enum VideoQualityLevel
	{
		Unknown = -1,
		SD = 0,
		HD = 1,
		XHD = 2,
		FullHD = 3
	}

	public enum VideoCaptureOverlayState
	{
		/// <summary>
		/// No member has the value 0, so default(VideoCaptureOverlayState) matches no named state.
		/// </summary>
		Unknown = -1,
		Shown = 1,
		Started = 2,
		Stopped = 3,
		Dismissed = 4
	}
}
