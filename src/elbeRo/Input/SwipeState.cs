/*
 * Progress of a swipe: idle, running or finished.
 */
namespace elbeRo.Input
{
	public enum SwipeState
	{
		Idle,
		Running,
		Finished,
	}
}
