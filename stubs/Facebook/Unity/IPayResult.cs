// Stand-in of the Facebook SDK for Unity (not Facebook): the result of a Canvas payment.
namespace Facebook.Unity
{
	public interface IPayResult : IResult
	{
	}
}
