// Stand-in of the Google Play Games plug-in (not Play Games): the client that fetches the signed-in player's tokens.
namespace GooglePlayGames
{
	internal interface TokenClient
	{
	}
}
