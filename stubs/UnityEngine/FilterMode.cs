// Stand-in of the Unity engine (not the engine): how a texture is sampled.
namespace UnityEngine
{
	public enum FilterMode { Bilinear = 1 }
}
