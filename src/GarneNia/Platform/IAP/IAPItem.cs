/*
 * Wraps one real-money purchase definition for the store UI. It combines the definition's fixed
 * fields with the title, description, price and currency that AddStoreData supplies, and with
 * images set afterwards. An item counts as available only once a non-empty price has arrived.
 */
using System.Linq;
using GarneNia.Platform.Data;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GarneNia.Platform.IAP
{
	public class IAPItem
	{
		public IAPItem (RealMoneyPurchase purchaseDefinition)
		{
			Definition = purchaseDefinition;
		}

		public string ProductId
		{
			get { return Definition.ProductId; }
		}

		string title;
		public string Title
		{
			// The definition's text wins; the store-supplied title is used only when the
			// definition's is null or empty.
			get { var val = Definition.Title; return string.IsNullOrEmpty(val) ? title : val ; }
		}

		string description;
		public string Description
		{
			get { var val = Definition.Description; return string.IsNullOrEmpty(val) ? description : val; }
		}

		public string LocalizedPrice
		{
			get;private set;
		}

		public string RealMoneyPurchaseKey
		{
			get { return Definition.Key; }
		}

		public string IsoCurrencyCode
		{
			get;private set;
		}

		public Texture2D Image
		{
			get;private set;
		}

		public Texture2D LargeImage
		{
			get;private set;
		}

		public string ImageURL
		{
			get { return Definition.ImageUrl; }
		}

		public string LargeImageURL
		{
			get { return Definition.LargeImageUrl; }
		}

		public string BonusText
		{
			get { return Definition.Bonus; }
		}

		public bool IsBest
		{
			get { return Definition.IsBest; }
		}

		public bool IsSpecialOffer
		{
			get { return Definition.HasTag("special"); }
		}

		public double SpecialOfferDuration
		{
			get { return Definition.Expires; }
		}

		public int DisplayPriority
		{
			get { return Definition.DisplayPriority; }
		}

		private RealMoneyPurchase Definition { get; set; }
		public ProductType ProductType
		{
			get
			{
				// Matches the name case-sensitively against the enum names. GetNames and GetValues
				// list members in the same order, so the index picks the right value. For example,
				// "NonConsumable" maps to NonConsumable, while "nonconsumable", null or an unknown
				// name falls back to Consumable.
				var productTypeVal = Definition.ProductType;
				var productTypeTypes = System.Enum.GetNames(typeof(ProductType)).ToList ();
				var typeIndex = productTypeTypes.IndexOf(productTypeVal);
				if(typeIndex != -1)
					return (ProductType)System.Enum.GetValues(typeof(ProductType)).GetValue(typeIndex);
				
				return ProductType.Consumable;
			}
		}

		public bool IsAvailableInStore
		{
			get
			{
				return !string.IsNullOrEmpty(LocalizedPrice);
			}
		}

		public void AddStoreData(string title, string description, string price, string isoCurrencyCode)
		{
			this.title = title;
			this.description = description;
			LocalizedPrice = price;
			IsoCurrencyCode = isoCurrencyCode;
		}

		public void SetImage(Texture2D texture)
		{
			Image = texture;
		}

		public void SetLargeImage(Texture2D texture)
		{
			LargeImage = texture;
		}
	}
}
