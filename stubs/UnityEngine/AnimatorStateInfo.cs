// Stand-in of the Unity engine (not the engine): which state an animator plays.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(int shortNameHash) { this.shortNameHash = shortNameHash; }

		public int shortNameHash { get; }
	}
}
