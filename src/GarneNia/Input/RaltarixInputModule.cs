/*
 * An input module that makes the protected GetLastPointerEventData callable from outside and finds
 * the active module of this type through the current EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GarneNia.Input
{
	public sealed class RaltarixInputModule : StandaloneInputModule 
	{
		public static RaltarixInputModule Current
		{
			// The as cast gives null when the current module is of another type.
			get { return EventSystem.current.currentInputModule as RaltarixInputModule; }

		}

		public RaltarixInputModule() : base()
		{
		}

		public PointerEventData GetLastPointerEventDataPublic(int id)
		{
			return GetLastPointerEventData(id);
		}
	}
}
