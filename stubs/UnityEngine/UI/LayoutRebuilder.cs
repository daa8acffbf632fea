// Stand-in of the Unity engine (not the engine): rebuilds layouts at once; with no layout done here there is nothing to rebuild.
namespace UnityEngine.UI
{
	public class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}
