/*
 * Marks whether a data item is required. kRequired is 0, so it is the default.
 */
namespace GarneNia.Platform.Data
{
	public enum DataRequirement
	{
		kRequired,
		kNotRequired
	}
}
