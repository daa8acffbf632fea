using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Forwards the pointer clicks, presses and releases on its game object to delegates, so code can
	/// listen to any UI element without a component of its own. Get adds the listener where it is missing.
	/// </summary>
	public class UGUIEventListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
	{
		/// <summary>
		/// Called with the clicked game object.
		/// </summary>
		public Action<GameObject> onPointerClick;

		/// <summary>
		/// Called with the game object when the pointer goes down on it.
		/// </summary>
		public Action<GameObject> onPointerDown;

		/// <summary>
		/// Called with the game object when the pointer goes up from it.
		/// </summary>
		public Action<GameObject> onPointerUp;

		private bool interactable = true;

		/// <summary>
		/// While false the clicks are not forwarded.
		/// </summary>
		public bool Interactable
		{
			get { return interactable; }
			set { interactable = value; }
		}

		/// <summary>
		/// The listener of the game object, added when it has none.
		/// </summary>
		public static UGUIEventListener Get(GameObject gameObject)
		{
			UGUIEventListener listener = gameObject.GetComponent<UGUIEventListener>();
			if (!listener)
			{
				listener = gameObject.AddComponent<UGUIEventListener>();
			}

			return listener;
		}

		/// <summary>
		/// Forwards a click; code may call it with null to click the element itself.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && onPointerClick != null)
			{
				onPointerClick(gameObject);
			}
		}
	
		public void OnPointerDown(PointerEventData eventData)
		{
			if (interactable && onPointerDown != null)
			{
				onPointerDown(gameObject);
			}
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (interactable && onPointerUp != null)
			{
				onPointerUp(gameObject);
			}
		}
	}
}
