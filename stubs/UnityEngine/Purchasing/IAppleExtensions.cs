// Stand-in of Unity IAP (not a store): the App Store calls: restoring earlier purchases.
namespace UnityEngine.Purchasing
{
	using System;

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}
}
