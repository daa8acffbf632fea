/*
 * Describes one downloadable asset bundle with a required Url and Version string, loaded through
 * the attribute mechanism; AppMetadata reads these entries to choose the bundle for the app
 * version.
 */
using System;
using ChilliConnect;
using SdkCore;

namespace GarneNia.Platform.Data
{
	[System.Serializable]
	public class AssetBundleMetadata : Metadata
	{
		public const string TypeTag = "assetbundles";

		public const string UrlDBKey = "Url";
		public const string VersionDBKey = "Version";

		private StringAttribute urlAttribute = new StringAttribute (AssetBundleMetadata.UrlDBKey, 
			DataRequirement.kRequired, 
			string.Empty);

		/// <summary>
		/// Must be present as a string for the load to pass. Its text is later parsed by
		/// System.Version, so it needs a dotted numeric form such as 1.4.0.
		/// </summary>
		private StringAttribute versionAttribute = new StringAttribute (AssetBundleMetadata.VersionDBKey,
			DataRequirement.kRequired, 
			string.Empty);

		public AssetBundleMetadata() : base()
		{
			this.AddAttribute (urlAttribute);
			this.AddAttribute (versionAttribute);
		}

		#region implementation
		protected override string TypeTagEnforcer 
		{
			get
			{
				return AssetBundleMetadata.TypeTag;
			}
		}

		public String Url
		{
			get
			{
				return this.urlAttribute.Value;
			}
		}

		public String Version
		{
			get
			{
				return this.versionAttribute.Value;
			}
		}
		#endregion
	}
}
