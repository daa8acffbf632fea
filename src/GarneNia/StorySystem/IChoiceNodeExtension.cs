using StoryTime.StoryStateMachine.Nodes;
using GarneNia.StorySystem.Choices;
using StoryTime.StoryStateMachine.Choices;

namespace GarneNia.StorySystem
{
    /// <summary>
    /// Determines whether a choice node has any IPremiumChoice.
    /// </summary>
    public static class IChoiceNodeExtension
    {
        public static bool  HasPremiumChoice(this IChoiceNode choiceNode)
        {
            // Any choice implementing IPremiumChoice counts, whether or not it is already owned or
            // free.
            return choiceNode.FindChoice((choice) => (choice as IPremiumChoice) != null) != null;
        }
    }
}
