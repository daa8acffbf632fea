using UnityEngine;

namespace elbeRo.Audio
{
	/// <summary>
	/// A sound: the clips to pick from, its category (music, sfx) and whether it loops.
	/// </summary>
	public class AudioObject : ScriptableObject
	{
		[SerializeField]
		private AudioClip[] clips = new AudioClip[0];

		[SerializeField]
		private CategoryType category = CategoryType.Sfx;

		[SerializeField]
		private LoopType loopType = LoopType.None;

		[SerializeField]
		private float volume = 1f;

		/// <summary>
		/// The id of the category the sound is muted and stopped with.
		/// </summary>
		public string CategoryId
		{
			get { return category.ToString(); }
		}

		/// <summary>
		/// True when the sound plays until it is stopped.
		/// </summary>
		public bool Loop
		{
			get { return loopType != LoopType.None; }
		}

		public float Volume
		{
			get { return volume; }
		}

		/// <summary>
		/// One of the clips, picked at random; null when there are none.
		/// </summary>
		public AudioClip PickClip()
		{
			return clips.Length > 0 ? clips[Random.Range(0, clips.Length)] : null;
		}
	}
}
