// Stand-in of the Tapdaq ads SDK's namespace (not Tapdaq): src imports TapDaqUnity in eight files and calls nothing of it.
namespace TapDaqUnity
{
	/// <summary>The SDK's entry point; the game shows its ads through UnityEngine.Advertisements.</summary>
	public static class AdManager
	{
	}
}
