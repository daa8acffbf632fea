// Stand-in of Unity IAP (not a store): store settings made through ConfigurationBuilder.Configure.
namespace UnityEngine.Purchasing
{
	public interface IStoreConfiguration
	{
	}
}
