/*
 * Holds app-wide settings: a required list of asset-bundle descriptions, each parsed as nested
 * AssetBundleMetadata, and a required list of story category strings. It also picks the bundle
 * entry that fits the running app version.
 */
using System;
using System.Collections.Generic;
using ChilliConnect;
using SdkCore;
using UnityEngine;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class AppMetadata : Metadata
	{
		public const string TypeTag = "app_data";

		// assetbundle le√≠r√°sok url-j√°hoz
		public const string AssetBundlesDBKey = "AssetBundles";

		public const string StoryCategoriesDBKey = "StoryCategories";

		/// <summary>
		/// Each list element that is a dictionary becomes a new AssetBundleMetadata, and elements
		/// that fail are dropped. A missing or non-list key fails the whole load.
		/// </summary>
		private ListAttribute<AssetBundleMetadata, ChilliDataConverter<AssetBundleMetadata>> assetBundleMetadataAttribute =
			new ListAttribute<AssetBundleMetadata, ChilliDataConverter<AssetBundleMetadata>> (AppMetadata.AssetBundlesDBKey, DataRequirement.kRequired);

		private ListAttribute<string, StringConverter> storyCategoriesAttribute =
			new ListAttribute<string, StringConverter> (AppMetadata.StoryCategoriesDBKey, DataRequirement.kRequired);

		public AppMetadata() : base()
		{
			this.AddAttribute (assetBundleMetadataAttribute);
			this.AddAttribute (storyCategoriesAttribute);
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return AppMetadata.TypeTag;
			}
		}

		public List<AssetBundleMetadata> AssetBundles
		{
			get
			{
				return this.assetBundleMetadataAttribute.Value;
			}
		}
			
		public List<string> StoryCategories 
		{
			get 
			{
				return this.storyCategoriesAttribute.Value;
			}
		}
		#endregion

		/// <summary>
		/// Returns the entry with the highest Version not above Application.version, or null; for
		/// app 1.4.2 and entries 1.2.0, 1.4.0, 1.5.0 it returns 1.4.0. Each string must parse as
		/// System.Version or the constructor throws. Ties keep the earlier entry, and 0.0.0 is
		/// never chosen because the comparison is strictly greater.
		/// </summary>
		public AssetBundleMetadata GetApplicationVersionAssetBundleMetadata()
		{
			if (this.AssetBundles.Count == 0)
			{
				return null;
			}

			Version applicationVersion = new Version (Application.version);
			AssetBundleMetadata bestMatch = null;
			Version bestMatchVersion = new Version (0,0,0);
			foreach (AssetBundleMetadata metadata in AssetBundles)
			{
				Version otherVersion = new Version (metadata.Version);

				if (otherVersion <= applicationVersion && otherVersion > bestMatchVersion) {
					bestMatch = metadata;
					bestMatchVersion = otherVersion;
				}
			}

			return bestMatch;
		}
	}
}
