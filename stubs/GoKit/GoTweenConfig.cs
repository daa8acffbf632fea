// Stand-in of the GoKit tween library (not GoKit): which properties a tween moves, and to what.
using System.Collections.Generic;

public class GoTweenConfig
{
	/// <summary>Each float property to move: its name, its end value, and whether the end is relative to the start.</summary>
	internal readonly List<(string Name, float End, bool Relative)> FloatProperties = new List<(string, float, bool)>();

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		this.FloatProperties.Add((propertyName, endValue, isRelative));
		return this;
	}
}
