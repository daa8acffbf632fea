// Stand-in of the GoKit tween library (not GoKit): runs the tweens each frame from a hidden object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hidden holder, made by the first tween, steps tweens each frame, dropping finished ones.
/// </summary>
public class Go : MonoBehaviour
{
	private static Go instance;
	private readonly List<GoTween> tweens = new List<GoTween>();

	private static Go Instance
	{
		get
		{
			if (Go.instance == null)
			{
				GameObject holder = new GameObject("GoKit");
				holder.hideFlags = HideFlags.HideAndDontSave;
				Go.instance = holder.AddComponent<Go>();
			}
			return Go.instance;
		}
	}

	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		Go.Instance.tweens.Add(tween);
		return tween;
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (Go.instance != null)
			Go.instance.tweens.RemoveAll(t => t.target == target);
	}

	private void Update()
	{
		foreach (GoTween tween in this.tweens.ToArray())
		{
			tween.Update(Time.deltaTime);
			if (tween.isComplete)
				this.tweens.Remove(tween);
		}
	}
}
