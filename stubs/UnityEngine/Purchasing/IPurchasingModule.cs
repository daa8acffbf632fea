// Stand-in of Unity IAP (not a store): a module that provides a store to ConfigurationBuilder.
namespace UnityEngine.Purchasing
{
	public interface IPurchasingModule
	{
	}
}
