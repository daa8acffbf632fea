// Stand-in of the Unity engine (not the engine): the transform of a UI element.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return this.localPosition; } set { this.localPosition = new Vector3(value.x, value.y, this.localPosition.z); } }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 offsetMax { get; set; }

		public Rect rect { get { return new Rect(-this.pivot.x * this.sizeDelta.x, -this.pivot.y * this.sizeDelta.y, this.sizeDelta.x, this.sizeDelta.y); } }
	}
}
