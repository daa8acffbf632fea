/*
 * A text node tied to a character: the character's settings, a Flip flag and a method to get the
 * character's record.
 */
using StoryTime.Characters;
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine.Nodes
{
	public interface ICharacterNode : ITextNode
	{
		bool Flip
		{
			get;
		}
		CharacterSettings Character
		{
			get;
		}
		ICharacterRecord GetCharacterRecord();
	}
}
