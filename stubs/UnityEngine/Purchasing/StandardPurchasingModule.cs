// Stand-in of Unity IAP (not a store): the module of the platform's store; here the stand-in store of Store.
namespace UnityEngine.Purchasing
{
	public class StandardPurchasingModule : AbstractPurchasingModule
	{
		private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		private StandardPurchasingModule()
		{
		}

		public static StandardPurchasingModule Instance()
		{
			return StandardPurchasingModule.instance;
		}
	}
}
