// Stand-in of the Facebook SDK for Unity (not Facebook): the app link the app was opened with; none here, as the app is started directly.
namespace Facebook.Unity
{
	internal sealed class AppLinkResult : ResultBase, IAppLinkResult
	{
		public AppLinkResult(string url) : base("{\"url\":\"" + url + "\"}", null)
		{
		}
	}
}
