/*
 * A story node carrying raw text and a localized form of it.
 */
namespace StoryTime.StoryStateMachine.Nodes
{
	public interface ITextNode : IStoryNode
	{
		string Text
		{
			get;
		}
		string GetLocalizedText();
	}
}
