namespace elbeRo.Audio
{
	using UnityEngine;

	/// <summary>
	/// A playing sound. It destroys its game object when the clip is over or when it is stopped.
	/// </summary>
	public class AudioObjectComponent : MonoBehaviour
	{
		private float elapsed;
		private float fadeTarget = -1f;
		private float fadeSpeed;

		/// <summary>
		/// The sound that plays.
		/// </summary>
		public AudioObject Audio { get; private set; }

		/// <summary>
		/// The clip that plays.
		/// </summary>
		public AudioClip Clip { get; private set; }

		public float Volume { get; private set; }

		public bool Mute { get; set; }

		/// <summary>
		/// Stops the sound at once.
		/// </summary>
		public void Stop()
		{
			if (this)
			{
				Object.Destroy(this.gameObject);
			}
		}

		/// <summary>
		/// Plays the sound, fading it in over the given seconds.
		/// </summary>
		internal void Play(AudioObject audio, float fadeIn)
		{
			this.Audio = audio;
			this.Clip = audio.PickClip();
			this.Volume = fadeIn > 0f ? 0f : audio.Volume;
			this.Fade(audio.Volume, fadeIn);
		}

		/// <summary>
		/// Changes the volume over the given seconds; a sound faded to 0 stops.
		/// </summary>
		internal void Fade(float volume, float duration)
		{
			this.fadeTarget = volume;
			this.fadeSpeed = duration > 0f ? Mathf.Abs(volume - this.Volume) / duration : float.MaxValue;
		}

		private void Update()
		{
			if (this.fadeTarget >= 0f)
			{
				float step = this.fadeSpeed * Time.unscaledDeltaTime;
				this.Volume = this.Volume < this.fadeTarget ? Mathf.Min(this.Volume + step, this.fadeTarget) : Mathf.Max(this.Volume - step, this.fadeTarget);
				if (this.Volume == this.fadeTarget)
				{
					if (this.fadeTarget == 0f)
					{
						this.Stop();
					}

					this.fadeTarget = -1f;
				}
			}

			this.elapsed += Time.deltaTime;
			if (!this.Audio.Loop && this.elapsed >= (this.Clip ? this.Clip.length : 0f))
			{
				this.Stop();
			}
		}
	}
}
