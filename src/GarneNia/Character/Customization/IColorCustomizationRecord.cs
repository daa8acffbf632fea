/*
 * Get/set pair for one UnityEngine.Color. Color is a struct, so a value fetched with GetColor has
 * to be written back with SetColor before any change counts.
 */
using UnityEngine;

namespace GarneNia.Character.Customization
{
	public interface IColorCustomizationRecord
	{
		//--------------------------------------------------------------------------
		//		PUBLIC METHODS
		//--------------------------------------------------------------------------

		Color GetColor();
		void SetColor(Color color);
	}
}
