using UnityEngine;

namespace elbeRo.Audio
{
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
				Object.Destroy(gameObject);
			}
		}

		/// <summary>
		/// Plays the sound, fading it in over the given seconds.
		/// </summary>
		internal void Play(AudioObject audio, float fadeIn)
		{
			Audio = audio;
			Clip = audio.PickClip();
			Volume = fadeIn > 0f ? 0f : audio.Volume;
			Fade(audio.Volume, fadeIn);
		}

		/// <summary>
		/// Changes the volume over the given seconds; a sound faded to 0 stops.
		/// </summary>
		internal void Fade(float volume, float duration)
		{
			fadeTarget = volume;
			fadeSpeed = duration > 0f ? Mathf.Abs(volume - Volume) / duration : float.MaxValue;
		}

		private void Update()
		{
			if (fadeTarget >= 0f)
			{
				float step = fadeSpeed * Time.unscaledDeltaTime;
				Volume = Volume < fadeTarget ? Mathf.Min(Volume + step, fadeTarget) : Mathf.Max(Volume - step, fadeTarget);
				if (Volume == fadeTarget)
				{
					if (fadeTarget == 0f)
					{
						Stop();
					}

					fadeTarget = -1f;
				}
			}

			elapsed += Time.deltaTime;
			if (!Audio.Loop && elapsed >= (Clip ? Clip.length : 0f))
			{
				Stop();
			}
		}
	}
}
