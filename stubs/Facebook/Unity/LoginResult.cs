// Stand-in of the Facebook SDK for Unity (not Facebook): a login that succeeded.
namespace Facebook.Unity
{
	internal sealed class LoginResult : ResultBase, ILoginResult
	{
		public LoginResult(AccessToken accessToken) : base("{\"access_token\":\"" + accessToken.TokenString + "\",\"user_id\":\"" + accessToken.UserId + "\"}", null)
		{
		}
	}
}
