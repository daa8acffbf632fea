using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI.Effects
{
	/// <summary>
	/// Bends the vertices of the text on its game object into a wave while it is enabled.
	/// </summary>
	public class VertexBendEffect : UIBehaviour
	{
	}
}
