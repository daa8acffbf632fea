/*
 * The four directions a swipe can take.
 */
namespace elbeRo.Input
{
	public enum SwipeDirection
	{
		Left,
		Right,
		Up,
		Down,
	}
}
