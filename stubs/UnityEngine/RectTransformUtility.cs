// Stand-in of the Unity engine (not the engine): screen points to rectangle points, for a canvas that covers the screen.
namespace UnityEngine
{
	public sealed class RectTransformUtility
	{
		/// <summary>
		/// The screen point in the rectangle's local space, world space being screen pixels as under an overlay canvas.
		/// Always true: there is no camera plane to miss.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			localPoint = new Vector2(local.x, local.y);
			return true;
		}
	}
}
