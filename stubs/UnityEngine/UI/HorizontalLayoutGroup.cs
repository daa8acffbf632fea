// Stand-in of the Unity engine (not the engine): a layout group that lines its children up from the left.
namespace UnityEngine.UI
{
	public class HorizontalLayoutGroup : LayoutGroup
	{
		internal override bool Vertical { get { return false; } }
	}
}
