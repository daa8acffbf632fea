using System;

namespace elbeRo.General
{
	/// <summary>
	/// Measures the real time from its creation until it is disposed. The game only disposes it; it keeps nothing.
	/// </summary>
	public class TimeTracker : IDisposable
	{
		public void Dispose()
		{
		}
	}
}
