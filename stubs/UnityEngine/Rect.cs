// Stand-in of the Unity engine (not the engine): rectangles.
namespace UnityEngine
{
	using System;

	[Serializable]
	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float x { get; set; }

		public float y { get; set; }

		public float width { get; set; }

		public float height { get; set; }

		public float xMin { get { return this.x; } }

		public float yMin { get { return this.y; } }

		public float xMax { get { return this.x + this.width; } }

		public float yMax { get { return this.y + this.height; } }

		public Vector2 center { get { return new Vector2(this.x + this.width / 2f, this.y + this.height / 2f); } }

		public Vector2 size { get { return new Vector2(this.width, this.height); } }

		public bool Contains(Vector2 point) { return point.x >= this.xMin && point.x < this.xMax && point.y >= this.yMin && point.y < this.yMax; }
	}
}
