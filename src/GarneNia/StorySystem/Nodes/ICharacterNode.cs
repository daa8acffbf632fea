/*
 * Adds to the StoryTime character node female and male text variants, a skin name, a player flag,
 * and settable expression, thinking and bouncy-effect values.
 */
using StoryTime.StoryStateMachine.Nodes;
using GarneNia.StorySystem.Actions;
using GarneNia.Player;

namespace GarneNia.StorySystem.Nodes
{
	/// <summary>
	/// The base is fully qualified so that it does not name this interface, which has the same
	/// name.
	/// </summary>
	public interface ICharacterNode : StoryTime.StoryStateMachine.Nodes.ICharacterNode
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		string FemaleText { get; }
		string MaleText { get; }
		string SkinName { get; }
		string ExpressionName { get; set; }
		bool IsThinking { get; set; }
		bool BouncyEffect { get; set; }
		bool IsPlayer { get; }

	}
}
