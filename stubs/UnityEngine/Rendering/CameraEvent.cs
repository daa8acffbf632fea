// Stand-in of the Unity engine (not the engine): where in a camera's rendering a command buffer runs.
namespace UnityEngine.Rendering
{
	public enum CameraEvent { AfterImageEffectsOpaque = 13 }
}
