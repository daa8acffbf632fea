// Stand-in of Unity IAP (not a store): the Google Play settings: the key that receipts are signed for.
namespace UnityEngine.Purchasing
{
	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}
}
