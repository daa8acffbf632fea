// Stand-in of the Google Play Games plug-in (not Play Games): the status of a call to the Play services.
namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes
	{
		Success = 0,
		SignInRequired = 4,
		NetworkError = 7,
		InternalError = 8,
		Canceled = 16,
		Timeout = 15
	}
}
