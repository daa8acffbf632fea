// Stand-in of the Facebook SDK for Unity (not Facebook): what every result holds.
namespace Facebook.Unity
{
	internal abstract class ResultBase : IResult
	{
		protected ResultBase(string rawResult, string error)
		{
			this.RawResult = rawResult;
			this.Error = error;
		}

		public string Error { get; private set; }

		public bool Cancelled { get { return false; } }

		public string RawResult { get; private set; }

		public override string ToString()
		{
			return this.Error ?? this.RawResult;
		}
	}
}
