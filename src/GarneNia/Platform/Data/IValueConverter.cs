/*
 * Two-step converter for MultiTypeValue in which CanConvert is checked first. Convert returns only
 * a bool, so any converted value stays with the implementer.
 */
using SdkCore;

namespace GarneNia.Platform.Data
{

	public interface IValueConverter
	{
		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		bool CanConvert(MultiTypeValue value);
		bool Convert(MultiTypeValue value);

	}
}
