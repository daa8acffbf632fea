/*
 * Buys the small gem pack through IAPManager twice. The first try is made while payments are
 * declined and expects one failure and no gems. The second is made with Store.PaymentsSucceed set
 * and expects a completion reported as redeemed and 20 more gems.
 */
namespace Tests.Platform
{
	using System.Collections.Generic;
	using GarneNia.Platform.IAP;
	using GarneNia.Player;
	using UnityEngine.Purchasing;
	using Xunit;

	public sealed class IAPManagerTests : PlatformTest
	{
		[Fact]
		public void GemPackIsRefusedUnpaidThenGrantedOncePaid()
		{
			IAPManager store = IAPManager.Instance;
			Assert.True(store.IsInitialized());
			Assert.True(store.TryGetItemByKey("GEMS_PACK_SMALL", out IAPItem pack));
			int gems = LocalPlayer.Instance.Record.Gems;
			List<string> results = new List<string>();
			store.OnPurchaseFailedEvent += product => results.Add("failed " + product.definition.storeSpecificId);
			store.OnPurchaseCompleteEvent += (product, redeemed) => results.Add("complete " + redeemed);

			store.Purchase(pack);
			// One second of frames gives the declined purchase time to report its failure.
			this.Wait(1f);

			Assert.Equal(new[] { "failed gems_pack_small" }, results);
			Assert.Equal(gems, LocalPlayer.Instance.Record.Gems);

			Store.PaymentsSucceed = true;
			store.Purchase(pack);
			// Waits for the grant itself, up to RunUntil's 60 s limit.
			this.RunUntil(() => LocalPlayer.Instance.Record.Gems == gems + 20);

			Assert.Equal(new[] { "failed gems_pack_small", "complete True" }, results);
		}
	}
}
