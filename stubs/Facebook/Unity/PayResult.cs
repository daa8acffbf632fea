// Stand-in of the Facebook SDK for Unity (not Facebook): a Canvas payment; no payment is made here, so it answers declined.
namespace Facebook.Unity
{
	internal sealed class PayResult : ResultBase, IPayResult
	{
		public PayResult(string error) : base("{\"error\":\"" + error + "\"}", error)
		{
		}
	}
}
