// Stand-in of the GoKit tween library (not GoKit): moves the target's named float properties evenly over the duration, one step a frame.
using System.Reflection;
using UnityEngine;

public class GoTween
{
	private readonly PropertyInfo[] properties;
	private readonly float[] starts;
	private readonly float[] ends;
	private float elapsed;

	internal GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		int count = config.FloatProperties.Count;
		this.properties = new PropertyInfo[count];
		this.starts = new float[count];
		this.ends = new float[count];
		for (int i = 0; i < count; i++)
		{
			var prop = config.FloatProperties[i];
			this.properties[i] = target.GetType().GetProperty(prop.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			this.starts[i] = (float)this.properties[i].GetValue(target);
			this.ends[i] = prop.Relative ? this.starts[i] + prop.End : prop.End;
		}
	}

	public object target { get; private set; }

	public float duration { get; private set; }

	public bool isComplete { get { return this.elapsed >= this.duration; } }

	/// <summary>Advances by deltaTime and sets each property; a destroyed target ends the tween.</summary>
	internal void Update(float deltaTime)
	{
		Object unityObject = this.target as Object;
		if (this.target is Object && unityObject == null)
		{
			this.elapsed = this.duration;
			return;
		}

		this.elapsed = Mathf.Min(this.elapsed + deltaTime, this.duration);
		float t = this.duration > 0f ? this.elapsed / this.duration : 1f;
		for (int i = 0; i < this.properties.Length; i++)
			this.properties[i].SetValue(this.target, Mathf.Lerp(this.starts[i], this.ends[i], t));
	}
}
