// Stand-in of the Unity engine (not the engine): the base of the UI controls a player can use.
namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Selectable : UIBehaviour
	{
		/// <summary>False while the control or a canvas group above it is not interactable.</summary>
		public virtual bool IsInteractable()
		{
			if (!this.IsActive())
				return false;
			for (Transform t = this.transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (group.enabled && !group.interactable)
						return false;
				}
			}
			return true;
		}
	}
}
