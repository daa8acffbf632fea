namespace elbeRo.General
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Measures the real time from its creation until it is disposed.
	/// </summary>
	public class TimeTracker : IDisposable
	{
		private readonly float startTime = Time.realtimeSinceStartup;

		/// <summary>
		/// The seconds tracked; they stop counting at Dispose.
		/// </summary>
		public float Seconds { get; private set; }

		public void Dispose()
		{
			this.Seconds = Time.realtimeSinceStartup - this.startTime;
		}
	}
}
