// Stand-in of the Unity engine (not the engine): a layout group that stacks its children from the top.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : LayoutGroup
	{
		internal override bool Vertical { get { return true; } }
	}
}
