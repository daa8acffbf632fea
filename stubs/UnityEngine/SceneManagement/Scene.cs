// Stand-in of the Unity engine (not the engine): a scene, known by its name (the host builds the one scene there is).
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; private set; }
	}
}
