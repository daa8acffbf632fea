/*
 * Contract for a field loaded from an SdkCore MultiTypeValue. DBKey gives its key, IsRequired
 * flags it as required, and Load reports success as a bool.
 */
using SdkCore;

namespace GarneNia.Platform.Data
{
	public interface IDataAttribute
	{
		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		string DBKey { get; }
		bool IsRequired { get; }

		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		bool Load(MultiTypeValue value);
	}
}
