// Stand-in of the Unity engine (not the engine): keys (the ones the game reads).
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }
}
