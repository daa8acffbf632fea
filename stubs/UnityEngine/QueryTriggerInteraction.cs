// Stand-in of the Unity engine (not the engine): whether physics queries hit triggers.
namespace UnityEngine
{
	public enum QueryTriggerInteraction { UseGlobal = 0 }
}
