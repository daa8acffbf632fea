using UnityEngine;

namespace elbeRo.Graphs
{
	/// <summary>
	/// Shared values for cloning graph objects.
	/// </summary>
	public static class IObjectExtensions
	{
		/// <summary>
		/// Runtime clones are hidden and never saved.
		/// </summary>
		public const HideFlags DefaultHideFlags = HideFlags.HideAndDontSave;
	}
}
