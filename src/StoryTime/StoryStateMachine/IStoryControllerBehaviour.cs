/*
 * A behaviour attached to a story, exposing the concrete StoryController it belongs to.
 */
namespace StoryTime.StoryStateMachine
{
	public interface IStoryControllerBehaviour
	{
		StoryController StoryController
		{
			get;
		}
	}
}
