// Stand-in of the Unity engine (not the engine): the playable of an animator controller, handed to state machine behaviours.
namespace UnityEngine.Experimental.Director
{
	public class AnimatorControllerPlayable
	{
	}
}
