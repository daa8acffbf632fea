// Stand-in of Unity Ads (not an ad network): an ad is ready once initialized; showing one plays it to the end and reports Finished (Failed before Initialize).
namespace UnityEngine.Advertisements
{
	using System.Collections.Generic;

	public static class Advertisement
	{
		/// <summary>The placements shown, oldest first (null is the default placement).</summary>
		public static readonly List<string> Shown = new List<string>();

		public static bool isSupported { get { return true; } }

		public static bool isInitialized { get; private set; }

		public static string gameId { get; private set; }

		public static bool testMode { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Advertisement.gameId = gameId;
			Advertisement.testMode = testMode;
			Advertisement.isInitialized = true;
		}

		public static bool IsReady()
		{
			return Advertisement.isInitialized;
		}

		public static void Show(string placementId)
		{
			Advertisement.Show(placementId, null);
		}

		/// <summary>Reports to showOptions.resultCallback at once: Finished once shown, Failed when not ready.</summary>
		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = ShowResult.Failed;
			if (Advertisement.IsReady())
			{
				Advertisement.Shown.Add(placementId);
				result = ShowResult.Finished;
			}
			else
				Debug.LogWarning("Unity Ads: not initialized, no ad shown.");

			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(result);
		}
	}
}
