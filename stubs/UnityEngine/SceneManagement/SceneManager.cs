// Stand-in of the Unity engine (not the engine): scene loading. There are no scene files: the host registers, by name, what builds each scene's objects. A load takes a few frames, then removes the objects of the scene it leaves (but those kept with DontDestroyOnLoad) and builds the new one.
namespace UnityEngine.SceneManagement
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class SceneManager
	{
		private const int LoadFrames = 3;

		private static AsyncOperation loading;
		private static string loadingName;
		private static int loadedFrames;

		/// <summary>What builds the objects of each scene, by the scene's name; the host registers them.</summary>
		public static readonly Dictionary<string, Action> Builds = new Dictionary<string, Action>();

		/// <summary>Starts loading the scene: over the next frames its progress rises to 0.9, then the scene takes the old one's place and the operation is done.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			SceneManager.loadingName = sceneName;
			SceneManager.loadedFrames = 0;
			return SceneManager.loading = new AsyncOperation { isDone = false, progress = 0f };
		}

		/// <summary>Runs the load under way for a frame (the engine calls it at the start of each frame).</summary>
		internal static void Step()
		{
			AsyncOperation operation = SceneManager.loading;
			if (operation == null)
				return;
			if (++SceneManager.loadedFrames <= SceneManager.LoadFrames)
			{
				operation.progress = 0.9f * SceneManager.loadedFrames / SceneManager.LoadFrames;
				return;
			}
			SceneManager.loading = null;
			foreach (GameObject root in Engine.Roots.Where(r => !r.KeptOnLoad))
				root.DestroyNow();
			SceneManager.Builds[SceneManager.loadingName]();
			operation.progress = 1f;
			operation.isDone = true;
		}
	}
}
