// Stand-in of the Unity engine (not the engine): a graphic that a parent mask can clip.
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
	}
}
