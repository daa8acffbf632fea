using System;

namespace AssetSystem.Assets
{
	/// <summary>
	/// A texture loaded on demand (a thumbnail, a loading screen).
	/// </summary>
	[Serializable]
	public class Texture2D : AbstractAsset<UnityEngine.Texture2D>
	{
	}
}
