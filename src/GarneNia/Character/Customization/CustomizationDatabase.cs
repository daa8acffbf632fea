using AssetSystem.Database;

namespace GarneNia.Character.Customization
{
	/// <summary>
	/// Database for storing all customization settings
	/// </summary>
	public sealed class CustomizationDatabase : AbstractGenericObjectDatabaseReference<CustomizationSettings, CustomizationDatabase, CustomizationDatabaseAsset>
	{
	}
}
