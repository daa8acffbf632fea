// Stand-in of the Google Play Games plug-in (not Play Games): the status of a data request.
namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		LicenseCheckFailed = -1,
		InternalError = -2,
		NotAuthorized = -3,
		VersionUpdateRequired = -4,
		Timeout = -5
	}
}
