// Stand-in of the Unity engine (not the engine): the look of an IMGUI control (kept by name; nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle() { }

		internal GUIStyle(string name) { this.name = name; }

		public string name { get; set; } = string.Empty;
	}
}
