namespace StoryTime.Characters
{
	/// <summary>
	/// Marks what drives the look of a character (skin, expression, avatar) from its record.
	/// </summary>
	public interface ICharacterController
	{
	}
}
