/*
 * The two HTTP verbs a request may use, GET and POST, as integer codes.
 */
namespace SdkCore
{
	public enum HttpRequestMethod
	{
		Get = 0,
		Post = 1,
	}
}
