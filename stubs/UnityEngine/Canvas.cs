// Stand-in of the Unity engine (not the engine): the root of a UI, which keeps the camera it is shown through.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}
}
