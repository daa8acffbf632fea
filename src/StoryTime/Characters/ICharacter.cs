namespace StoryTime.Characters
{
	/// <summary>
	/// Marks a character of a story.
	/// </summary>
	public interface ICharacter
	{
	}
}
