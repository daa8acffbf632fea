// Stand-in of the Unity engine (not the engine): the base of the input modules that turn input into events.
namespace UnityEngine.EventSystems
{
	public abstract class BaseInputModule : UIBehaviour
	{
	}
}
