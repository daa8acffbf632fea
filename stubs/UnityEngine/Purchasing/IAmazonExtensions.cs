// Stand-in of Unity IAP (not a store): the Amazon store calls: the store's user.
namespace UnityEngine.Purchasing
{
	public interface IAmazonExtensions : IStoreExtension
	{
		string amazonUserId { get; }
	}
}
