namespace elbeRo.UI.UGUI.Effects
{
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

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
			get { return Mathf.Min((int)this.progress, this.Length); }
		}

		private int Length
		{
			get
			{
				if (!this.text)
				{
					this.text = this.GetComponent<Text>();
				}

				return this.text && this.text.text != null ? this.text.text.Length : 0;
			}
		}

		/// <summary>
		/// Starts revealing from the current progress.
		/// </summary>
		public void Play()
		{
			this.IsPlaying = this.VisibleCharacters < this.Length;
		}

		/// <summary>
		/// Shows the whole text at once.
		/// </summary>
		public void Stop()
		{
			this.progress = this.Length;
			this.IsPlaying = false;
		}

		/// <summary>
		/// Shows the given number of characters.
		/// </summary>
		public void SetProgress(int characters)
		{
			this.progress = characters;
		}

		private void Update()
		{
			if (!this.IsPlaying)
			{
				return;
			}

			this.progress += this.charactersPerSecond * Time.deltaTime;
			if (this.progress >= this.Length)
			{
				this.Stop();
			}
		}
	}
}
