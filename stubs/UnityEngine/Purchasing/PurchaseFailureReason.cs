// Stand-in of Unity IAP (not a store): why a purchase was not made.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason
	{
		ExistingPurchasePending,
		ProductUnavailable,
		PaymentDeclined,
		DuplicateTransaction,
	}
}
