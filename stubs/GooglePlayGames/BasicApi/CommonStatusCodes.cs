// Stand-in of the Google Play Games plug-in (not Play Games): the status of a call to the Play services.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
	}
}
