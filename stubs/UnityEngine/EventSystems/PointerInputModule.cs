// Stand-in of the Unity engine (not the engine): an input module that keeps the last event data of each pointer.
namespace UnityEngine.EventSystems
{
	using System.Collections.Generic;

	public abstract class PointerInputModule : BaseInputModule
	{
		/// <summary>The mouse's left button (the pointer that ExecuteEvents' gestures use).</summary>
		public const int kMouseLeftId = -1;

		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

		protected PointerEventData GetLastPointerEventData(int id)
		{
			PointerEventData data;
			this.m_PointerData.TryGetValue(id, out data);
			return data;
		}

		internal void Remember(PointerEventData data) { this.m_PointerData[data.pointerId] = data; }
	}
}
