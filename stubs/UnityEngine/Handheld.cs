// Stand-in of the Unity engine (not the engine): the device's activity indicator (nothing is shown).
namespace UnityEngine
{
	public sealed class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }

		public static void StartActivityIndicator() { }

		public static void StopActivityIndicator() { }
	}
}
