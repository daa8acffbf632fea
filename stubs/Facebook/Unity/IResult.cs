// Stand-in of the Facebook SDK for Unity (not Facebook): the result of a Facebook call.
namespace Facebook.Unity
{
	public interface IResult
	{
		/// <summary>Null when the call succeeded.</summary>
		string Error { get; }

		bool Cancelled { get; }

		string RawResult { get; }
	}
}
