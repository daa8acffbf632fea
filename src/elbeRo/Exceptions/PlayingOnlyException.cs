using System;

namespace elbeRo.Exceptions
{
	/// <summary>
	/// Thrown when code that only works while the game plays runs outside play mode.
	/// </summary>
	public class PlayingOnlyException : InvalidOperationException
	{
		public PlayingOnlyException()
			: base("This can only be done while playing.")
		{
		}
	}
}
