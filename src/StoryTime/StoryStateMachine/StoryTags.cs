/*
 * Shared tag strings for story code: Untagged, Player, NPC and Narration.
 */
namespace StoryTime.StoryStateMachine
{
    public static class StoryTags
    {
        public static readonly string Untagged = "Untagged";
        public static readonly string Player = "Player";
        public static readonly string NPC = "NPC";
        public static readonly string Narration = "Narration";
    }

}
