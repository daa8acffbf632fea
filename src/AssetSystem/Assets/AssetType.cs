namespace AssetSystem.Assets
{
	/// <summary>
	/// Where an asset is loaded from.
	/// </summary>
	public enum AssetType
	{
		Resources,
		AssetBundle,
	}
}
