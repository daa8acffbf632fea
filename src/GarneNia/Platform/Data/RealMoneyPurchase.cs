/*
 * Describes a real-money store product. Load copies name, key and tags from a server definition,
 * then the per-store product ids, then reads display fields from the definition's custom data
 * dictionary. Each field has its own Convert helper, run in a fixed sequence. Loading stops at the
 * first helper that returns false. ProductId then chooses which store id to use for the running
 * platform.
 */
using System;
using System.Linq;
using SdkCore;
using ChilliConnect;
using UnityEngine;

namespace GarneNia.Platform.Data
{
    [Serializable]
    public class RealMoneyPurchase : EconomyItem
    {
        public const string ImageUrlDBKey = "imageurl";
        public const string LargeImageUrlDBKey = "largeimageurl";
        public const string ProductTypeDBKey = "ProductType";
        public const string ExpiresDBKey = "expires";
        public const string TitleDBKey = "Title";
        public const string DescriptionDBKey = "Description";
        public const string BonusDBKey = "bonus";
        public const string DisplayPriorityDBKey = "displayPriority";
        public const string IsBestDBKey = "best";

        /// <summary>
        /// Every property starts at an empty string, zero or false, so a field absent from custom
        /// data keeps this value after Load.
        /// </summary>
        public RealMoneyPurchase() : base()
        {
            ImageUrl = string.Empty;
            LargeImageUrl = string.Empty;
            ProductType = string.Empty;
            Expires = 0.0;
            Title = string.Empty;
            Description = string.Empty;
            Bonus = string.Empty;
            DisplayPriority = 0;
            AmazonId = string.Empty;
            GoogleId = string.Empty;
            IosId = string.Empty;
            IsBest = false;
        }

        public string ImageUrl { get; private set; }
        public string LargeImageUrl { get; private set; }
        public string ProductType { get; private set; }
        public double Expires { get; private set; }

        public string Title { get; private set; }
        public string Description { get; private set; }
        public string Bonus { get; private set; }
        public int DisplayPriority { get; private set; }

        public string AmazonId { get; private set; }
        public string GoogleId { get; private set; }
        public string IosId { get; private set; }

        /// <summary>
        /// In the editor the economy key is returned. On iPhone the iOS id is used and on Android
        /// the Google id. Every other platform falls back to the key, so AmazonId is never returned
        /// here.
        /// </summary>
        public string ProductId 
        { 
            get 
            {
                if (UnityEngine.Application.isEditor)
                {
                    return Key;
                }

                if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    return IosId;
                }
                else if (UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    return GoogleId;
                }
                return Key;
            }
        }

        public bool IsBest { get; private set; }

        /// <summary>
        /// Returns true only when custom data exists as a dictionary and every conversion succeeds.
        /// A definition without custom data returns false, even though Initialize and the store ids
        /// have already been applied.
        /// </summary>
        public bool Load(global::ChilliConnect.RealMoneyPurchaseDefinition realMoneyPurchaseDefinition)
        {
            if (realMoneyPurchaseDefinition == null)
            {
                return false;
            }

            // Initialize runs before any custom-data check, so the base name, key and tags are set
            // even when Load later fails.
            Initialize(realMoneyPurchaseDefinition.Name, realMoneyPurchaseDefinition.Key, realMoneyPurchaseDefinition.Tags.ToArray());
            AmazonId = realMoneyPurchaseDefinition.AmazonId;
            GoogleId = realMoneyPurchaseDefinition.GoogleId;
            IosId = realMoneyPurchaseDefinition.IosId;

            if (realMoneyPurchaseDefinition.CustomData != null && realMoneyPurchaseDefinition.CustomData.IsDictionary())
            {
                var customData = realMoneyPurchaseDefinition.CustomData.AsDictionary();
                if (customData != null)
                {
                    // The image URL is the only field whose helper can fail, so a missing or
                    // non-string "imageurl" entry rejects the whole purchase. The helpers after it
                    // always return true.
                    if (!ConvertImageUrl(customData))
                    {
                        Debug.Log("Failed to convert image url");
                        return false;
                    }

                    if (!ConvertLargeImageUrl(customData))
                    {
                        Debug.Log("Failed to convert large image url");
                        return false;
                    }

                    if (!ConvertProductType(customData))
                    {
                        Debug.Log("Failed to convert product type");
                        return false;
                    }

                    if (!ConvertExpires(customData))
                    {
                        Debug.Log("Failed to convert expires");
                        return false;
                    }

                    if (!ConvertTitle(customData))
                    {
                        Debug.Log("Failed to convert title");
                        return false;
                    }

                    if (!ConvertDescription(customData))
                    {
                        Debug.Log("Failed to convert description");
                        return false;
                    }

                    if (!ConvertBonus(customData))
                    {
                        Debug.Log("Failed to convert bonus");
                        return false;
                    }

                    if (!ConvertDisplayPriority(customData))
                    {
                        Debug.Log("Failed to convert display priority");
                        return false;
                    }

                    if (!ConvertIsBest(customData))
                    {
                        Debug.Log("Failed to convert is best");
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Succeeds only when the "imageurl" entry exists and holds a string.
        /// </summary>
        protected bool ConvertImageUrl(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(ImageUrlDBKey) && customData[ImageUrlDBKey].IsString())
            {
                ImageUrl = customData[ImageUrlDBKey].AsString();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Optional field: LargeImageUrl keeps its previous value when the entry is absent or not a
        /// string, and the helper still returns true.
        /// </summary>
        protected bool ConvertLargeImageUrl(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(LargeImageUrlDBKey) && customData[LargeImageUrlDBKey].IsString())
            {
                LargeImageUrl = customData[LargeImageUrlDBKey].AsString();
            }
            
            return true;
        }

        protected bool ConvertProductType(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(ProductTypeDBKey) && customData[ProductTypeDBKey].IsString())
            {
                ProductType = customData[ProductTypeDBKey].AsString();
            }

            return true;
        }

        protected bool ConvertExpires(MultiTypeDictionary customData)
        {
            // Accepts any numeric entry and stores it as a double. A non-numeric or missing entry
            // leaves Expires at 0.0.
            if (customData.ContainsKey(ExpiresDBKey) && customData[ExpiresDBKey].IsNumber())
            {
                Expires = customData[ExpiresDBKey].AsDouble();
            }

            return true;
        }

        protected bool ConvertTitle(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(TitleDBKey) && customData[TitleDBKey].IsString())
            {
                Title = customData[TitleDBKey].AsString();
            }

            return true;
        }

        protected bool ConvertDescription(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(DescriptionDBKey) && customData[DescriptionDBKey].IsString())
            {
                Description = customData[DescriptionDBKey].AsString();
            }

            return true;
        }

        protected bool ConvertBonus(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(BonusDBKey) && customData[BonusDBKey].IsString())
            {
                Bonus = customData[BonusDBKey].AsString();
            }

            return true;
        }

        protected bool ConvertDisplayPriority(MultiTypeDictionary customData)
        {
            if (customData.ContainsKey(DisplayPriorityDBKey) && customData[DisplayPriorityDBKey].IsNumber())
            {
                // The entry must be numeric, and it is read as an int through AsInt.
                DisplayPriority = customData[DisplayPriorityDBKey].AsInt();
            }

            return true;
        }

        protected bool ConvertIsBest(MultiTypeDictionary customData)
        {
            // IsBest changes only when a numeric "best" entry is present. Otherwise it stays
            // false.
            if (customData.ContainsKey(IsBestDBKey) && customData[IsBestDBKey].IsNumber())
            {
                IsBest = customData[IsBestDBKey].AsBool();
            }

            return true;
        }
    }
}
