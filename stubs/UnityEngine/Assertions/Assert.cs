// Stand-in of the Unity engine (not the engine): assertions; the game only imports their namespace, so nothing of them is here.
namespace UnityEngine.Assertions
{
	public static class Assert
	{
	}
}
