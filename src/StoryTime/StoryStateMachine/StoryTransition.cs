/*
 * Story transition type that adds no members to AbstractStoryTransition.
 */
using elbeRo.StateMachine;

namespace StoryTime.StoryStateMachine
{

    public class StoryTransition : AbstractStoryTransition
    {
    }
}
