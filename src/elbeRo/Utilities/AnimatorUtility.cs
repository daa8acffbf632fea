/*
 * Holds a shared label used when no animator parameter is chosen.
 */
using UnityEngine;

namespace elbeRo.Utilities
{
	public static class AnimatorUtility
	{
		public const string					noParameter = "<None>";
	}
}
