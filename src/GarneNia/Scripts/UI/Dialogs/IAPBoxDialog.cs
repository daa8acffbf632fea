/*
 * IAPBoxDialog fills its title, content and button text from localization keys and picks one IAP
 * item to feature. Show always starts selection with the "gems" tag. UpdateItem stores the tag if
 * it is accepted, then tries the first special offer in the player's record that is neither
 * expired nor purchased and whose key resolves to an IAPManager item. If that fails, it filters a
 * copy of the available items by the current tag and takes the item flagged best, or else the
 * first one left. SetSpecialOffer shows or hides the special-offer entry and hands it an item.
 */
using UnityEngine;
using UnityEngine.UI;
using GarneNia.UI.Dialogs;
using GarneNia.Platform.IAP;
using System.Linq;
using System.Collections.Generic;
using GarneNia.Player;
using elbeRo.Localization;
using elbeRo.Singleton;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.UI.UGUI;
using elbeRo.Extensions;

namespace GarneNia.Scripts.UI.Dialogs 
{
	[AddComponentMenu("Raltarix/UI/Dialogs/IAP/Dialogs: IAPBoxDialog")]
	public class IAPBoxDialog : AbstractDialog<IAPBoxDialog>
	{
		#region GameObjects

		/// <summary>
		/// The entry's content comes from IAPShopItem.SetIAPItem, through SetSpecialOffer.
		/// </summary>
		[Header("GameObjects"), SerializeField, VerifyNotNull]
		private GarneNia.UI.Dialogs.IAP.IAPShopSpecialOfferItem specialOffer = null;

		#endregion

		#region Texts

		[SerializeField, VerifyNotNull]
		private Text titleText = null;

		[SerializeField, VerifyNotNull]
		private Text contentText = null;

		[SerializeField, VerifyNotNull]
		private GameObject shopButtonObject = null;

		[SerializeField, VerifyNotNull]
		private Text shopButtonText = null;

		#endregion

		#region Localization Items

		/// <summary>
		/// These are keys, not display text; UpdateDataInternal resolves all three with
		/// GetLocalized each time the data updates.
		/// </summary>
		[Header("Localization Items"), SerializeField, VerifyNotNullOrEmpty]
		private string title = "Dialog.IAPBox.Title";

		[SerializeField, VerifyNotNullOrEmpty]
		private string content = "Dialog.IAPBox.Content";

		[SerializeField, VerifyNotNullOrEmpty]
		private string shopButton = "Dialog.IAPBox.Confirm";

		#endregion

		/// <summary>
		/// Tag used to filter the available items; it keeps its last accepted value when UpdateItem
		/// gets a tag outside the accepted set.
		/// </summary>
		string currentTag = "gems";

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		protected override void UpdateDataInternal()
		{
			this.titleText.text = this.title.GetLocalized();
			this.contentText.text = this.content.GetLocalized();
			this.shopButtonText.text = this.shopButton.GetLocalized();

			UGUIEventListener.Get(this.shopButtonObject).onPointerClick += null;

			this.OnAwake();
		} 

		public void Show()
		{
			this.UpdateItem("gems");
		}

		private void UpdateItem(string iapTag)
		{
			// Any other tag is logged and leaves currentTag as it was, so filtering uses the
			// previous tag; "coins" after "tickets" still filters by "tickets".
			if (iapTag != "gems" && iapTag != "tickets" && iapTag != "tickets") {
				Debug.LogError("IAP Box Dialog called with a non-iap tag!");
			} else {
				this.currentTag = iapTag;
			}

			//try to get a special special offer instead of the usual one
			SpecialOfferRecord specialOfferRecord = LocalPlayer.Instance.Record.FindFirstSpecialOffer(
				(SpecialOfferRecord s) => { return !s.IsExpired && !s.IsPurchased; });

			IAPItem selectedItem;

			//if there isn't a valid special offer or we couldn't retrieve the item...
			if ((!specialOfferRecord) || (!IAPManager.Instance.TryGetItemByKey(specialOfferRecord.Key, out selectedItem)))
			{
				// FilterItemsByTag is given this copy rather than AvailableItems itself.
				List<IAPItem> availableItems = IAPManager.Instance.AvailableItems.ToList();
				
				IAPManager.Instance.FilterItemsByTag (availableItems, currentTag);

				//try to get the item that is marked as best offer
				selectedItem = availableItems.FirstOrDefault((i) => { return i.IsBest; });

				//uh oh, we don't have a best-offer item...
				if (selectedItem == null)
				{
					//ok, just use the first item, then...
					selectedItem = availableItems.FirstOrDefault();
				}
			}
		}

		private void SetSpecialOffer(IAPItem specialOfferItem)
		{
			// A null item hides the entry and skips SetIAPItem, which reads the item's fields
			// right away.
			this.specialOffer.gameObject.SetActive(specialOfferItem != null);

			if (specialOfferItem != null)
			{
				this.specialOffer.SetIAPItem(specialOfferItem);
			}
		}

	}
}
