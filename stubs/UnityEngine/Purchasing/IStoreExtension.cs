// Stand-in of Unity IAP (not a store): store calls reached through IExtensionProvider.GetExtension.
namespace UnityEngine.Purchasing
{
	public interface IStoreExtension
	{
	}
}
