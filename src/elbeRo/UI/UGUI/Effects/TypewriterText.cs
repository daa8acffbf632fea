using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI.Effects
{
	/// <summary>
	/// Reveals the characters of the Text on its game object one after another.
	/// </summary>
	public class TypewriterText : UIBehaviour
	{
		[SerializeField]
		private float charactersPerSecond = 40f;

		private Text text;
		private float progress;

		/// <summary>
		/// True while characters are still being revealed.
		/// </summary>
		public bool IsPlaying { get; private set; }

		private int VisibleCharacters
		{
			get { return Mathf.Min((int)progress, Length); }
		}

		private int Length
		{
			get
			{
				if (!text)
				{
					text = GetComponent<Text>();
				}

				return text && text.text != null ? text.text.Length : 0;
			}
		}

		/// <summary>
		/// Starts revealing from the current progress.
		/// </summary>
		public void Play()
		{
			IsPlaying = VisibleCharacters < Length;
		}

		/// <summary>
		/// Shows the whole text at once.
		/// </summary>
		public void Stop()
		{
			progress = Length;
			IsPlaying = false;
		}

		/// <summary>
		/// Shows the given number of characters.
		/// </summary>
		public void SetProgress(int characters)
		{
			progress = characters;
		}

		private void Update()
		{
			if (!IsPlaying)
			{
				return;
			}

			progress += charactersPerSecond * Time.deltaTime;
			if (progress >= Length)
			{
				Stop();
			}
		}
	}
}
