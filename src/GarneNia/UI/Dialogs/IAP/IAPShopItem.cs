/*
 * IAPShopItem shows one IAP item in a shop list and starts its purchase. SetIAPItem stores the
 * item in Item and fills title, description, price, preview image, best-offer badge and bonus text
 * from it. The buy button's handler, registered once in Awake, passes the stored Item to
 * IAPManager.Purchase, so SetIAPItem must run before the button is clicked. OnReturnedToPool
 * clears Item. Transitions collects the AbstractTransition components of the children on first
 * access and reuses that array after that.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using GarneNia.Platform.IAP;
using elbeRo.UI.UGUI;
using elbeRo.General;
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.UI.Transition;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Singleton;

namespace GarneNia.UI.Dialogs.IAP
{
	[AddComponentMenu("Raltarix/UI/Dialogs/IAP/UI: IAP Shop Item")]
	public class IAPShopItem : CachedMonoBehaviour, IPointerClickHandler, ITransitionContainer
	{
		[SerializeField, VerifyNotNull]
		private RawImage previewImage = null;

		#region Buttons

		[Header("Buttons"), SerializeField, VerifyNotNull]
		private GameObject buyButton = null;

		#endregion

		#region Texts

		[Header("Texts"), SerializeField, VerifyNotNull]
		private Text titleText = null;

		[SerializeField, VerifyNotNull]
		private Text descriptionText = null;

		[SerializeField, VerifyNotNull]
		private Text priceText = null;

		#endregion

		[SerializeField, VerifyNotNull]
		private GameObject offerContainer = null;

		[SerializeField, VerifyNotNull]
		private GameObject bonusContainer = null;

		[SerializeField, VerifyNotNull]
		private Text bonusText = null;

		private AbstractTransition[] cachedTransitions = null;

		/// <summary>
		/// Virtual so the special-offer entry can add its large image after the shared fields are
		/// filled; item must not be null, since Title is read at once.
		/// </summary>
		public virtual void SetIAPItem(IAPItem item)
		{
			this.Item = item;

			this.titleText.text = item.Title.GetLocalized();
			this.descriptionText.text = item.Description.GetLocalized();
			this.priceText.text = item.LocalizedPrice;

			this.buyButton.gameObject.SetActive(true);

			// When the item has no image, the preview is left as it is.
			if (item.Image)
			{
				previewImage.ApplyTexture(item.Image, true, false);
			}

			// The badge shows only for items flagged IsBest, the same flag IAPBoxDialog uses to
			// pick its featured item.
			this.offerContainer.SetActive(item.IsBest);

			// The bonus area shows only when BonusText has content, while the text is localized
			// either way.
			this.bonusContainer.SetActive(!string.IsNullOrEmpty(item.BonusText));
			this.bonusText.text = item.BonusText.GetLocalized();
		}

		protected override void Awake()
		{
			base.Awake();

			// The click handler is added once, in Awake, and stays for the entry's life: a pooled
			// entry is taken out again without a second Awake.
			UGUIEventListener.Get(this.buyButton).onPointerClick += this.HandleBuyButtonClickEvent;
		}

		private void HandleBuyButtonClickEvent(GameObject button)
		{
			IAPManager.Instance.Purchase(this.Item);
		}

		/// <summary>
		/// Drops the item reference while the entry is pooled, until SetIAPItem runs again.
		/// </summary>
		private void OnReturnedToPool()
		{
			this.Item = null;
		}

		public IAPItem Item { get; private set; }

		/// <summary>
		/// Filled on first access only, so transitions added to children later are not picked up.
		/// </summary>
		public AbstractTransition[] Transitions {
			get {
				if (this.cachedTransitions == null){
					this.cachedTransitions = this.GetComponentsInChildren<AbstractTransition>();
				}

				return this.cachedTransitions;
			}
		}

		/// <summary>
		/// Satisfies IPointerClickHandler with no action; purchases go through the buy button's
		/// listener.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {}
	}}
