// Stand-in of the Unity engine (not the engine): the look of Android's activity indicator.
namespace UnityEngine
{
	public enum AndroidActivityIndicatorStyle { Small = 2 }
}
