// Stand-in of Unity IAP (not a store): the listener's answer to a paid purchase: finished, or kept open until ConfirmPendingPurchase.
namespace UnityEngine.Purchasing
{
	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}
}
