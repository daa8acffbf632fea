// Stand-in of the Unity engine (not the engine): the base of the components that lay out their children; nothing is laid out here.
namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class LayoutGroup : UIBehaviour
	{
	}
}
