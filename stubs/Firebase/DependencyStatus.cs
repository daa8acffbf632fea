// Stand-in of the Firebase SDK (not Firebase): whether the services Firebase needs are on the device.
namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
	}
}
