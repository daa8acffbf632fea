// Stand-in of the Facebook SDK for Unity (not Facebook): the result of a login: the token of the user who logged in.
namespace Facebook.Unity
{
	public interface ILoginResult : IResult
	{
	}
}
