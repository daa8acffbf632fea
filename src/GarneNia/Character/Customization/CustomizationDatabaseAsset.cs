/*
 * Serializable asset type bound through its generic base to the CustomizationDatabase type.
 */
using System;
using AssetSystem.Assets;

namespace GarneNia.Character.Customization
{
	[Serializable]
	public class CustomizationDatabaseAsset : AbstractAsset<CustomizationDatabase>
	{
	}
}
