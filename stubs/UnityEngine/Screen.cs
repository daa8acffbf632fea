// Stand-in of the Unity engine (not the engine): the screen's size in pixels; the host and the tests may set it.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get; set; } = 750;

		public static int height { get; set; } = 1334;
	}
}
