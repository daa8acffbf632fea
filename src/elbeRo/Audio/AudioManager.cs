using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Audio
{
	/// <summary>
	/// Plays sounds as objects of their own, naming each in the log, and mutes or stops them by
	/// category. Whether a category is muted is kept in PlayerPrefs.
	/// </summary>
	public static class AudioManager
	{
		public static string musicCategoryId = CategoryType.Music.ToString();

		public static string sfxCategoryId = CategoryType.Sfx.ToString();

		private const string MutedKey = "elbeRo.Audio.Muted.";
		private const float CrossFadeDuration = 1f;

		private static readonly List<AudioObjectComponent> Playing = new List<AudioObjectComponent>();

		/// <summary>
		/// Plays the sound below the parent (or at the scene root).
		/// </summary>
		public static AudioObjectComponent Play(AudioObject audio, Transform parent = null)
		{
			return Play(audio, parent, 0f);
		}

		/// <summary>
		/// Plays the music, fading out the other music; music that already plays goes on.
		/// </summary>
		public static AudioObjectComponent CrossFadeMusic(AudioObject audio, Transform parent = null)
		{
			AudioObjectComponent current = null;
			foreach (AudioObjectComponent playing in Find(musicCategoryId))
			{
				if (playing.Audio == audio && current == null)
				{
					current = playing;
				}
				else
				{
					playing.Fade(0f, CrossFadeDuration);
				}
			}

			return current ?? Play(audio, parent, CrossFadeDuration);
		}

		/// <summary>
		/// Stops every sound of the category, at once or fading out.
		/// </summary>
		public static void StopCategory(string categoryId, bool immediate)
		{
			foreach (AudioObjectComponent playing in Find(categoryId))
			{
				if (immediate)
				{
					playing.Stop();
				}
				else
				{
					playing.Fade(0f, CrossFadeDuration);
				}
			}
		}

		/// <summary>
		/// Mutes or unmutes the category, the sounds playing now and later.
		/// </summary>
		public static void Mute(string categoryId, bool mute)
		{
			PlayerPrefs.SetInt(MutedKey + categoryId, mute ? 1 : 0);
			PlayerPrefs.Save();
			foreach (AudioObjectComponent playing in Find(categoryId))
			{
				playing.Mute = mute;
			}
		}

		public static bool GetIsMuted(string categoryId)
		{
			return PlayerPrefs.GetInt(MutedKey + categoryId, 0) != 0;
		}

		private static AudioObjectComponent Play(AudioObject audio, Transform parent, float fadeIn)
		{
			if (!audio)
			{
				return null;
			}

			GameObject go = new GameObject(audio.name);
			if (parent)
			{
				go.transform.SetParent(parent, false);
			}

			AudioObjectComponent component = go.AddComponent<AudioObjectComponent>();
			component.Mute = GetIsMuted(audio.CategoryId);
			component.Play(audio, fadeIn);
			Playing.Add(component);
			Debug.Log("AudioManager: plays " + audio.name + " (" + audio.CategoryId + ")");
			return component;
		}

		private static List<AudioObjectComponent> Find(string categoryId)
		{
			Playing.RemoveAll(playing => !playing);
			return Playing.FindAll(playing => playing.Audio.CategoryId == categoryId);
		}
	}
}
