// Stand-in of the Unity engine (not the engine): the styles of the IMGUI controls.
namespace UnityEngine
{
	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; set; } = new GUIStyle("box");
	}
}
