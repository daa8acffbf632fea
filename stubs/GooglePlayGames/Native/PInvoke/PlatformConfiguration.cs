// Stand-in of the Google Play Games plug-in (not Play Games): the native client's platform settings.
namespace GooglePlayGames.Native.PInvoke
{
	internal abstract class PlatformConfiguration
	{
	}
}
