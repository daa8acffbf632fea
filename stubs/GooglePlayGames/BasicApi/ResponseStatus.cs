// Stand-in of the Google Play Games plug-in (not Play Games): the status of a data request.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
	}
}
