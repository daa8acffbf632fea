using UnityEngine;

namespace elbeRo.EffectSystem
{
	/// <summary>
	/// An effect: the prefabs to pick from, how long it plays and whether it loops.
	/// </summary>
	public class EffectSettings : ScriptableObject
	{
		[SerializeField]
		private GameObject[] effects = new GameObject[0];

		[SerializeField]
		private LoopType loopType = LoopType.None;

		[SerializeField]
		private float duration = 1f;

		/// <summary>
		/// True when the effect plays until it is destroyed.
		/// </summary>
		public bool Loop
		{
			get { return loopType != LoopType.None; }
		}

		/// <summary>
		/// The seconds a non-looping effect plays.
		/// </summary>
		public float Duration
		{
			get { return duration; }
		}

		/// <summary>
		/// One of the prefabs, picked at random; null when there are none.
		/// </summary>
		public GameObject PickEffect()
		{
			return effects.Length > 0 ? effects[Random.Range(0, effects.Length)] : null;
		}
	}
}
