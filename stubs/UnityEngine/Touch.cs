// Stand-in of the Unity engine (not the engine): one finger on the screen, as the host or a test sets it in Input.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; set; }

		public TouchPhase phase { get; set; }
	}
}
