// Stand-in of the Unity engine (not the engine): Unity's analytics; the game only imports its namespace, so nothing of it is here.
namespace UnityEngine.Analytics
{
	public static class Analytics
	{
	}
}
