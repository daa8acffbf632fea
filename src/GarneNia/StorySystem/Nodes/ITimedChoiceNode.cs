/*
 * Combines a choice node with a character node and adds a float Time and a DefaultChoice.
 */
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.Choices;

namespace GarneNia.StorySystem.Nodes
{
	/// <summary>
	/// Here ICharacterNode resolves to GarneNia.StorySystem.Nodes.ICharacterNode, because the
	/// enclosing namespace takes precedence over using directives.
	/// </summary>
	public interface ITimedChoiceNode : IChoiceNode, ICharacterNode
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		float Time { get; }
		IChoice DefaultChoice { get; }

	}
}
