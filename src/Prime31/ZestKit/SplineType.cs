namespace Prime31.ZestKit
{
	public enum SplineType
	{
		/// <summary>
		/// StraightLine behaves like a plain ease curve between two points.
		/// </summary>
		StraightLine,	// this is equivalent to an ease curve
		QuadraticBezier,
		CubicBezier,
		CatmullRom,
		Bezier
	}
}
