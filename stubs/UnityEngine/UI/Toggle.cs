// Stand-in of the Unity engine (not the engine): an on/off control; setting isOn to a new value, or a click, raises onValueChanged.
namespace UnityEngine.UI
{
	using System;
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		private bool isOnValue;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return this.isOnValue; }
			set
			{
				if (this.isOnValue == value)
					return;
				this.isOnValue = value;
				this.onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (this.IsInteractable())
				this.isOn = !this.isOn;
		}
	}
}
