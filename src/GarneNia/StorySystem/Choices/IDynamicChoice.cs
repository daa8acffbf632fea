/*
 * Adds a string Key to the StoryTime IChoice contract, giving each choice a string identifier.
 */
using StoryTime.StoryStateMachine.Choices;

namespace GarneNia.StorySystem.Choices
{
	public interface IDynamicChoice : IChoice
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		string Key { get; }
	}
}
