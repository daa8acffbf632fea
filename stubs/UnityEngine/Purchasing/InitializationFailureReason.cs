// Stand-in of Unity IAP (not a store): why the store could not be set up.
namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
		NoProductsAvailable,
	}
}
