using System;
using System.Collections.Generic;
using AssetSystem.Assets;
using elbeRo.Singleton;
using UnityEngine;

namespace AssetSystem
{
	/// <summary>
	/// Loads asset references and remembers the ones it loaded, so they can all be let go when the
	/// content changes.
	/// </summary>
	public class AssetManager : AbstractSingleton<AssetManager>
	{
		private readonly List<Action> unloads = new List<Action>();

		/// <summary>
		/// Lets go of every asset loaded so far; they load again from the current bundles.
		/// </summary>
		public void InitializeAssetCaches()
		{
			foreach (Action unload in unloads)
			{
				unload();
			}
			unloads.Clear();
		}

		/// <summary>
		/// Loads the asset (bundles are local files, so at once) and then calls onLoaded.
		/// </summary>
		public void LoadAssetAsync<T>(AbstractAsset<T> asset, Action onLoaded = null) where T : UnityEngine.Object
		{
			if (asset.Load())
			{
				unloads.Add(asset.Unload);
			}
			else
			{
				Debug.LogWarning("Asset " + asset.AssetBundleData.assetName + " of bundle " + asset.AssetBundleData.assetBundleName + " could not be loaded.");
			}
			if (onLoaded != null)
			{
				onLoaded();
			}
		}
	}
}
