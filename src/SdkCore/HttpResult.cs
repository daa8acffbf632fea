/*
 * Outcome of an HTTP attempt: success (0) or could not connect (1).
 */
namespace SdkCore
{
	public enum HttpResult
	{
		Success = 0,
		CouldNotConnect = 1,
	}
}
