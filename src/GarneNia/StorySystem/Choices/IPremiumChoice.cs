/*
 * Extends IDynamicChoice with unlock terms: integer GemCost and TicketCost, a WatchAdToUnlock flag
 * and an IsPurchased state. The int costs match the int arguments of IPlayer's HasEnoughGems and
 * HasEnoughTickets.
 */
using StoryTime.StoryStateMachine.Choices;
using GarneNia.StorySystem.Nodes;
using GarneNia.Player;

namespace GarneNia.StorySystem.Choices
{
	public interface IPremiumChoice : IDynamicChoice
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		int GemCost { get; }
		int TicketCost { get; } 
		bool WatchAdToUnlock { get; }
		bool IsPurchased { get; }
	}
}
