namespace StoryTime.StoryStateMachine.Nodes
{
	/// <summary>
	/// A text node told by the narrator.
	/// </summary>
	public interface INarratorNode : ITextNode
	{
	}
}
