// Stand-in of the Unity engine (not the engine): a layout group that stacks its children from the top; nothing is laid out here.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : LayoutGroup
	{
	}
}
