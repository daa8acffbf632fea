/*
 * Factory contract in which each implementer produces its own AbstractCustomizationBehaviourRecord
 * from a parameterless CreateRecord call.
 */
namespace GarneNia.Character.Customization
{
	public interface ICustomizationBehaviour
	{
		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		AbstractCustomizationBehaviourRecord CreateRecord();
	}
}
