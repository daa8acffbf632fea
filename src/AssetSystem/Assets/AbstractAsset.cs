using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AssetSystem.Assets
{
	/// <summary>
	/// A reference to an asset that is loaded on demand, from Resources or from a loaded asset
	/// bundle.
	/// </summary>
	[Serializable]
	public abstract class AbstractAsset<T> where T : Object
	{
		[SerializeField]
		private AssetType assetType = AssetType.AssetBundle;

		[SerializeField]
		private AssetBundleData assetBundleData = new AssetBundleData();

		[NonSerialized]
		private Object asset;

		public AssetType AssetType
		{
			get { return assetType; }
			set { assetType = value; asset = null; }
		}

		public AssetBundleData AssetBundleData
		{
			get { return assetBundleData; }
			set { assetBundleData = value; asset = null; }
		}

		public bool IsLoaded
		{
			get { return asset; }
		}

		/// <summary>
		/// The asset, loaded now if it is not yet; null when it cannot be found.
		/// </summary>
		public U GetAsset<U>() where U : Object
		{
			if (!asset)
			{
				Load();
			}
			return asset as U;
		}

		/// <summary>
		/// Loads the asset; false when its bundle is not loaded or holds no such asset.
		/// </summary>
		public bool Load()
		{
			if (assetBundleData == null || string.IsNullOrEmpty(assetBundleData.assetName))
			{
				return false;
			}
			if (assetType == AssetType.Resources)
			{
				asset = Resources.Load(assetBundleData.assetName, typeof(T));
			}
			else
			{
				string error;
				AssetBundle bundle = AssetBundles.AssetBundleManager.GetLoadedAssetBundle(assetBundleData.assetBundleName, out error);
				asset = bundle != null ? bundle.LoadAsset(assetBundleData.assetName, typeof(T)) : null;
			}
			return asset;
		}

		public void Unload()
		{
			asset = null;
		}
	}
}
