// Stand-in of the Unity engine (not the engine): a navigation agent with no nav mesh; it keeps where it is sent and warps for real.
namespace UnityEngine.AI
{
	public sealed class NavMeshAgent : Behaviour
	{
		public Vector3 destination { get; set; }

		/// <summary>Moves the agent's object to the position at once; true as the position is always on the (absent) mesh.</summary>
		public bool Warp(Vector3 newPosition)
		{
			this.transform.position = newPosition;
			this.destination = newPosition;
			return true;
		}
	}
}
