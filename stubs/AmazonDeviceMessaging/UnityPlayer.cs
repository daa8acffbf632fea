// Stand-in of the Unity player's Java class as the Amazon messaging plug-in extends it (not the plug-in), named as the game names it for AndroidJavaClass: the current activity.
namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static readonly AmazonMessagingActivity currentActivity = new AmazonMessagingActivity();
	}
}
