// Stand-in of the Unity engine (not the engine): the transform of a UI element.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		[SerializeField]
		private Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);

		[SerializeField]
		private Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition { get { return this.localPosition; } set { this.localPosition = new Vector3(value.x, value.y, this.localPosition.z); } }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 offsetMax { get; set; }

		/// <summary>Where the rect's corners sit in the parent's rect: (0.5, 0.5) both as Unity makes them; (0, 0) to (1, 1) stretches the rect over the parent's. Serialized, so a copy keeps them.</summary>
		public Vector2 anchorMin { get { return this.anchorMinValue; } set { this.anchorMinValue = value; } }

		public Vector2 anchorMax { get { return this.anchorMaxValue; } set { this.anchorMaxValue = value; } }

		public Rect rect { get { return new Rect(-this.pivot.x * this.sizeDelta.x, -this.pivot.y * this.sizeDelta.y, this.sizeDelta.x, this.sizeDelta.y); } }
	}
}
