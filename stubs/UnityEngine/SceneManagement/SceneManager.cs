// Stand-in of the Unity engine (not the engine): scene loading; there are no scene files, so a load only makes the named scene the active one.
namespace UnityEngine.SceneManagement
{
	public class SceneManager
	{
		private static Scene active = new Scene(string.Empty);

		public static void LoadScene(string sceneName) { SceneManager.active = new Scene(sceneName); }

		/// <summary>Loads at once: the operation returned is already done.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			SceneManager.LoadScene(sceneName);
			return new AsyncOperation();
		}
	}
}
