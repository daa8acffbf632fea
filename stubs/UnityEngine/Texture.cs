// Stand-in of the Unity engine (not the engine): the base of textures; nothing is drawn, the size is kept.
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }

		public virtual int height { get; set; }
	}
}
