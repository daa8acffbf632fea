// Stand-in of the Unity engine (not the engine): rebuilds layouts at once.
namespace UnityEngine.UI
{
	using System.Linq;

	public class LayoutRebuilder
	{
		/// <summary>Lays out the active layout groups on and below the root, the inner ones first, so each outer one takes its children's new sizes.</summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
			foreach (LayoutGroup group in layoutRoot.GetComponentsInChildren<LayoutGroup>().Reverse())
				group.Arrange();
		}
	}
}
