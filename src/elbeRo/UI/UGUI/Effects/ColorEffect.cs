using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI.Effects
{
	/// <summary>
	/// Tints the graphic on its game object while the component is enabled.
	/// </summary>
	public class ColorEffect : UIBehaviour
	{
	}
}
