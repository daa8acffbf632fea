// Stand-in of the Unity engine (not the engine): a scene, known by its name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; private set; }
	}
}
