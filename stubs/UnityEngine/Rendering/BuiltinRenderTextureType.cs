// Stand-in of the Unity engine (not the engine): the render targets the engine names.
namespace UnityEngine.Rendering
{
	public enum BuiltinRenderTextureType { None = 0, CurrentActive = 1 }
}
