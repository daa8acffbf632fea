namespace elbeRo.EventSystems.Events
{
	/// <summary>
	/// Sent when the purchasable items changed and shop views should show them again.
	/// </summary>
	public sealed class UpdateIAPItemsEvent : GameEvent
	{
	}
}
