namespace GarneNia.StorySystem.Views
{
	/// <summary>
	/// Marks the game's story views (AbstractStoryView) among StoryTime's story runtime views.
	/// </summary>
	public interface IStoryRuntimeView
	{
	}
}
