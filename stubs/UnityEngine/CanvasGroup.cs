// Stand-in of the Unity engine (not the engine): switches the controls below it on or off for input.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		/// <summary>False makes every control (Selectable) under the group not interactable.</summary>
		public bool interactable { get; set; } = true;
	}
}
