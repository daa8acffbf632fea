/*
 * Contract for an operation tied to an IPlayer. It begins when Start is called and then reports
 * through events that pass the operation itself, alongside a Status, a message and a float
 * progress.
 */
using System;

namespace GarneNia.Player.Requests
{
	/// <summary>
	/// Pending is 0, so a default Status value reads as Pending.
	/// </summary>
	public enum Status { Pending, Offline, Synchronized }

	public interface IPlayerOperation
	{
		//--------------------------------------------------------------------------
		//		EVENTS
		//--------------------------------------------------------------------------

		event Action<IPlayerOperation> OnStatusChanged;
		event Action<IPlayerOperation> OnFinished;
		event Action<IPlayerOperation> OnFailed;

		//--------------------------------------------------------------------------
		//		PROPERTIES
		//--------------------------------------------------------------------------

		IPlayer Player { get; }
		Status CurrentStatus { get; }
		string StatusMessage { get; }
		float Progress { get; }

		//--------------------------------------------------------------------------
		//		FUNCTIONS
		//--------------------------------------------------------------------------

		void Start();
	}
}
