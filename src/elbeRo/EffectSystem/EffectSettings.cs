namespace elbeRo.EffectSystem
{
	using UnityEngine;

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
			get { return this.loopType != LoopType.None; }
		}

		/// <summary>
		/// The seconds a non-looping effect plays.
		/// </summary>
		public float Duration
		{
			get { return this.duration; }
		}

		/// <summary>
		/// One of the prefabs, picked at random; null when there are none.
		/// </summary>
		public GameObject PickEffect()
		{
			return this.effects.Length > 0 ? this.effects[Random.Range(0, this.effects.Length)] : null;
		}
	}
}
