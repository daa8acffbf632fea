/*
 * IAPShopSpecialOfferItem extends the shop entry with a large image and a countdown. Each frame,
 * Update shows the timer area only while Item is a special offer, and writes the time left until
 * the expiration stored under that item's key in the player's record. OnSpecialOfferExpired starts
 * with an empty handler, so it can be raised without a null check.
 */
using UnityEngine;
using UnityEngine.UI;
using elbeRo.Extensions;
using GarneNia.Platform.IAP;
using GarneNia.Player;
using elbeRo.AssetVerifier.Attributes;

namespace GarneNia.UI.Dialogs.IAP
{
	[AddComponentMenu("Raltarix/UI/Dialogs/IAP/UI: IAP Shop Special Offer Item")]
	public sealed class IAPShopSpecialOfferItem : IAPShopItem
	{
		public event System.Action OnSpecialOfferExpired = () => {};

		#region Texts

		[SerializeField, VerifyNotNull]
		private Text timerText = null;

		#endregion

		[SerializeField, VerifyNotNull]
		private GameObject timeContainer = null;

		[SerializeField, VerifyNotNull]
		private RawImage largeImage = null;

		public override void SetIAPItem(IAPItem item)
		{
			base.SetIAPItem(item);

			// Unity's object-to-bool conversion hides the image when the item has no large image.
			this.largeImage.gameObject.SetActive(item.LargeImage);
			this.largeImage.ApplyTexture(item.LargeImage, true, false);
		}

		private void Update()
		{
			if (this.Item != null && this.Item.IsSpecialOffer){
				this.timeContainer.gameObject.SetActive(true);

				System.DateTime expirationDate = LocalPlayer.Instance.Record.GetSpecialOfferExpiration(this.Item.RealMoneyPurchaseKey);
				// Measured against DateTime.Now, the span turns negative once the expiration has
				// passed.
				System.TimeSpan timeSpan = expirationDate - System.DateTime.Now;

				this.timerText.text = timeSpan.ToDynamicTimeString("D");
			}
			
			else {
				this.timeContainer.gameObject.SetActive(false);
			}
		}
	}
}
