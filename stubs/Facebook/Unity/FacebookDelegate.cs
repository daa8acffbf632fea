// Stand-in of the Facebook SDK for Unity (not Facebook): called with the result of a Facebook call.
namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
