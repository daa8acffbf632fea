/*
 * A selectable option in the story graph: conditional and guid-identified through its base
 * interfaces, uniquely named, owned by a parent IChoiceNode, with hooks for creation and
 * selection.
 */
using StoryTime.StoryStateMachine.Nodes;
using elbeRo.StateMachine;
using elbeRo.Graphs;

namespace StoryTime.StoryStateMachine.Choices
{
	public interface IChoice : IConditionalObject, IGraphObject
	{
		string UniqueName
		{
			get;
		}
		IChoiceNode Parent
		{
			get;
		}
		bool ValidateTransitions();
		void OnSelected();
		void OnCreated();
	}
}
