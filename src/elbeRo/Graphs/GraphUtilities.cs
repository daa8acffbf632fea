using System.Collections.Generic;

namespace elbeRo.Graphs
{
	/// <summary>
	/// Helpers shared by graphs and their runtimes.
	/// </summary>
	public static class GraphUtilities
	{
		/// <summary>
		/// Returns the next node of the first unmuted transition that validates, or null. When any
		/// unmuted transition is solo, only solo transitions are considered.
		/// </summary>
		public static INode ValidateTransitions<T>(IList<T> transitions) where T : ITransition
		{
			bool solo = false;
			for (int i = 0; i < transitions.Count; ++i)
			{
				if (transitions[i] != null && !transitions[i].Mute && transitions[i].Solo)
				{
					solo = true;
					break;
				}
			}

			for (int i = 0; i < transitions.Count; ++i)
			{
				T transition = transitions[i];
				if (transition == null || transition.Mute || (solo && !transition.Solo))
				{
					continue;
				}

				if (transition.Validate())
				{
					return transition.GetNextNode();
				}
			}

			return null;
		}

		/// <summary>
		/// A hash of a string that stays the same between runs (the runtime's string hash does not),
		/// so saved hashes still find their objects.
		/// </summary>
		public static int StableHash(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return 0;
			}

			unchecked
			{
				int hash = (int)2166136261;
				for (int i = 0; i < value.Length; ++i)
				{
					hash = (hash ^ value[i]) * 16777619;
				}
				return hash;
			}
		}
	}
}
