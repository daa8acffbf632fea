// Stand-in of the TouchKit gesture library (not TouchKit): each frame reads the first finger from Input and hands its down and up to the recognizers added.
using System.Collections.Generic;
using UnityEngine;

public class TouchKit : MonoBehaviour
{
	private static TouchKit instance;
	private readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();
	private bool wasDown;
	private Vector2 lastPosition;

	private static TouchKit Instance
	{
		get
		{
			if (TouchKit.instance == null)
			{
				GameObject holder = new GameObject("TouchKit");
				holder.hideFlags = HideFlags.HideAndDontSave;
				TouchKit.instance = holder.AddComponent<TouchKit>();
			}
			return TouchKit.instance;
		}
	}

	public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		if (!TouchKit.Instance.recognizers.Contains(recognizer))
			TouchKit.Instance.recognizers.Add(recognizer);
	}

	public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer)
	{
		if (TouchKit.instance != null)
			TouchKit.instance.recognizers.Remove(recognizer);
	}

	private void Update()
	{
		Touch touch = Input.GetTouch(0);
		bool down = Input.touchCount > 0 && touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
		Vector2 position = touch.position;

		if (down && !this.wasDown)
		{
			foreach (TKAbstractGestureRecognizer recognizer in this.recognizers.ToArray())
				recognizer.TouchBegan(position);
		}
		else if (!down && this.wasDown)
		{
			foreach (TKAbstractGestureRecognizer recognizer in this.recognizers.ToArray())
				recognizer.TouchEnded(this.lastPosition);
		}

		this.wasDown = down;
		this.lastPosition = down ? position : this.lastPosition;
	}
}
