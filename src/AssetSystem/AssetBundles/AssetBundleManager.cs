using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetSystem.AssetBundles
{
	/// <summary>
	/// Loads the content's asset bundles by name from the source address (a folder or a file://
	/// address; each bundle is the file of its name there).
	/// </summary>
	public static class AssetBundleManager
	{
		private static string sourceURL;
		private static readonly Dictionary<string, AssetBundle> loaded = new Dictionary<string, AssetBundle>();
		private static readonly Dictionary<string, string> errors = new Dictionary<string, string>();

		public static void SetSourceAssetBundleURL(string url)
		{
			sourceURL = url;
		}

		/// <summary>
		/// Starts from no loaded bundle. Bundles are local files, so there is nothing to wait for and
		/// the result is null.
		/// </summary>
		public static AsyncOperation Initialize()
		{
			Shutdown();
			return null;
		}

		public static void LoadAssetBundle(string assetBundleName)
		{
			if (loaded.ContainsKey(assetBundleName))
			{
				return;
			}
			errors.Remove(assetBundleName);
			string path = GetPath(assetBundleName);
			AssetBundle bundle = path != null ? AssetBundle.LoadFromFile(path) : null;
			if (bundle != null)
			{
				loaded[assetBundleName] = bundle;
			}
			else
			{
				errors[assetBundleName] = "No asset bundle " + assetBundleName + " at " + (path ?? "(no source address)");
			}
		}

		/// <summary>
		/// The bundle, or null with the error of its loading (null while it is still loading).
		/// </summary>
		public static AssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
		{
			errors.TryGetValue(assetBundleName ?? string.Empty, out error);
			AssetBundle bundle;
			return assetBundleName != null && loaded.TryGetValue(assetBundleName, out bundle) ? bundle : null;
		}

		public static float GetProgress(string assetBundleName)
		{
			return assetBundleName != null && loaded.ContainsKey(assetBundleName) ? 1f : 0f;
		}

		public static void Shutdown()
		{
			foreach (AssetBundle bundle in loaded.Values)
			{
				bundle.Unload(true);
			}
			loaded.Clear();
			errors.Clear();
		}

		private static string GetPath(string assetBundleName)
		{
			if (string.IsNullOrEmpty(sourceURL))
			{
				return null;
			}
			string folder = sourceURL.StartsWith("file://", StringComparison.Ordinal) ? new Uri(sourceURL).LocalPath : sourceURL;
			return Path.Combine(folder, assetBundleName);
		}
	}
}
