using System;

namespace AssetSystem.Assets
{
	/// <summary>
	/// The bundle an asset is in and its name there.
	/// </summary>
	[Serializable]
	public class AssetBundleData
	{
		public string assetBundleName;
		public string assetName;
	}
}
