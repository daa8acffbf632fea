using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace elbeRo.Utilities
{
	/// <summary>
	/// Loads scenes in the background and tells when they are loaded.
	/// </summary>
	public static class SceneUtility
	{
		/// <summary>
		/// The load under way, or null when none is.
		/// </summary>
		public static AsyncOperation LoadOperation { get; private set; }

		/// <summary>
		/// Loads the scene after the delay in seconds, then calls onLoaded (which may be null). With
		/// unloadUnusedAssets the assets the old scene used are released first.
		/// </summary>
		public static void LoadScene(string sceneName, Action onLoaded, float delay, bool unloadUnusedAssets)
		{
			elbeRo.General.Coroutine.Create(Load(sceneName, onLoaded, delay, unloadUnusedAssets));
		}

		private static IEnumerator Load(string sceneName, Action onLoaded, float delay, bool unloadUnusedAssets)
		{
			yield return new WaitForSeconds(delay);

			if (unloadUnusedAssets)
			{
				yield return Resources.UnloadUnusedAssets();
			}

			LoadOperation = SceneManager.LoadSceneAsync(sceneName);
			yield return LoadOperation;
			LoadOperation = null;

			if (onLoaded != null)
			{
				onLoaded();
			}
		}
	}
}
