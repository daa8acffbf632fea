// Stand-in of the Unity engine (not the engine): a material; nothing is drawn.
namespace UnityEngine
{
	public class Material : Object
	{
		/// <summary>A blank placeholder (what a data file's art reference becomes).</summary>
		private Material() { }

		public Material(Shader shader) { }
	}
}
