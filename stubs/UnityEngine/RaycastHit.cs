// Stand-in of the Unity engine (not the engine): what a physics cast hit (there is no physics world, so never anything).
namespace UnityEngine
{
	public struct RaycastHit
	{
	}
}
