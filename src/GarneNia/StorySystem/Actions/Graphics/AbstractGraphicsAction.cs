/*
 * Shared base for the graphics story actions, adding nothing to AbstractAction itself.
 */
using StoryTime.StoryStateMachine.Actions;
using StoryStateMachine = StoryTime.StoryStateMachine;

namespace GarneNia.StorySystem.Actions.Graphics
{
	public abstract class AbstractGraphicsAction : AbstractAction
	{
		protected AbstractGraphicsAction()
		{
		}
	}
}
