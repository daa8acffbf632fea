// Stand-in of Unity IAP (not a store): the base of the purchasing modules.
namespace UnityEngine.Purchasing
{
	public abstract class AbstractPurchasingModule : IPurchasingModule
	{
	}
}
