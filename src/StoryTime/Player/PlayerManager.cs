/*
 * Holds the main player in a static property shared by all callers.
 */
namespace StoryTime.Player {
  public class PlayerManager{
    public static IPlayer Main { get; set; }
  }
}
