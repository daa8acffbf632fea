/*
 * Lets a story action report whether it modifies any parameter at all, through
 * IsModifyingAParameter, or one named parameter, through IsModifyingSpecificParameter.
 */
namespace GarneNia.StorySystem.Actions.Parameters
{
	public interface IGetParameterAction
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		bool IsModifyingAParameter { get; }

		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		bool IsModifyingSpecificParameter(string name);
	}
}
