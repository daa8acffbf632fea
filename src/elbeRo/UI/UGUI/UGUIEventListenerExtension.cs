using UnityEngine;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Short form of UGUIEventListener.Get.
	/// </summary>
	public static class UGUIEventListenerExtension
	{
		/// <summary>
		/// The event listener of the game object, added when it has none.
		/// </summary>
		public static UGUIEventListener Get(this GameObject gameObject)
		{
			return UGUIEventListener.Get(gameObject);
		}
	}
}
