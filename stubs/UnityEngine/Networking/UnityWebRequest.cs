// Stand-in of the Unity engine (not the engine): web requests; the game only imports their namespace, so nothing of them is here.
namespace UnityEngine.Networking
{
	public class UnityWebRequest
	{
	}
}
