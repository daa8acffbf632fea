// Stand-in of the Unity engine (not the engine): the input module for mouse, keyboard and touch.
namespace UnityEngine.EventSystems
{
	public class StandaloneInputModule : PointerInputModule
	{
	}
}
