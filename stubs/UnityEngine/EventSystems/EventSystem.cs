// Stand-in of the Unity engine (not the engine): the event system of the scene and its input module.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		/// <summary>The event system enabled last (Unity keeps the first of its list; a scene holds one).</summary>
		public static EventSystem current { get; set; }

		public BaseInputModule currentInputModule { get { return this.GetComponent<BaseInputModule>(); } }

		protected override void OnEnable()
		{
			base.OnEnable();
			EventSystem.current = this;
		}

		protected override void OnDisable()
		{
			if (EventSystem.current == this)
				EventSystem.current = null;
			base.OnDisable();
		}
	}
}
