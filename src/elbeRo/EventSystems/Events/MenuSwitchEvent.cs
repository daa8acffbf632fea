using elbeRo.UI.Window;

namespace elbeRo.EventSystems.Events
{
	/// <summary>
	/// Sent by the MenuManager when it activates a menu.
	/// </summary>
	public class MenuSwitchEvent : GameEvent
	{
		/// <summary>
		/// The menu that was activated.
		/// </summary>
		public Menu Menu { get; set; }

		public override void OnReturnedToPool()
		{
			Menu = null;
		}
	}
}
