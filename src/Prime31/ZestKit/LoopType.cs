/*
 * How a tween repeats: not at all, restarting from the beginning, or ping-ponging back and forth.
 */
namespace Prime31.ZestKit
{
	public enum LoopType
	{
		None,
		RestartFromBeginning,
		PingPong
	}
}
