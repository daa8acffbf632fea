/*
 * Single parameterless IsValid check, so each condition decides from its own state.
 */
namespace GarneNia.Platform.Notifications
{
	public interface ILocalNotificationCondition
	{
		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		bool IsValid();
	}
}
