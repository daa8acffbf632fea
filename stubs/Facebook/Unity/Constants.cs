// Stand-in of the Facebook SDK for Unity (not Facebook): facts of the platform the SDK runs on.
namespace Facebook.Unity
{
	internal static class Constants
	{
		internal static bool IsMobile { get { return UnityEngine.Application.isMobilePlatform; } }
	}
}
