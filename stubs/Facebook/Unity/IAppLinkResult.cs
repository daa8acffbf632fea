// Stand-in of the Facebook SDK for Unity (not Facebook): the result of an app-link query: the link the app was opened with.
namespace Facebook.Unity
{
	public interface IAppLinkResult : IResult
	{
	}
}
