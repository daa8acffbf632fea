// Stand-in of the Unity engine (not the engine): the base of renderers; it keeps its draw order, nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
	}
}
