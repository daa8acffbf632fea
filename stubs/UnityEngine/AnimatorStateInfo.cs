// Stand-in of the Unity engine (not the engine): the state an animator plays, as the game's state machine behaviours are handed it (nothing of it is read).
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
	}
}
