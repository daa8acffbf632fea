// Stand-in of the Unity engine (not the engine): the device's activity indicator, kept as state (nothing is shown).
namespace UnityEngine
{
	public sealed class Handheld
	{
		public static AndroidActivityIndicatorStyle ActivityIndicatorStyle { get; private set; } = AndroidActivityIndicatorStyle.DontShow;

		/// <summary>Whether the game has started the activity indicator and not stopped it yet.</summary>
		public static bool ActivityIndicatorRunning { get; private set; }

		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Handheld.ActivityIndicatorStyle = style; }

		public static void StartActivityIndicator() { Handheld.ActivityIndicatorRunning = true; }

		public static void StopActivityIndicator() { Handheld.ActivityIndicatorRunning = false; }
	}
}
