namespace elbeRo.UI.UGUI.Effects
{
	using UnityEngine;
	using UnityEngine.EventSystems;

	/// <summary>
	/// Mirrors the graphic on its game object horizontally and/or vertically.
	/// </summary>
	public class Flip : UIBehaviour
	{
		[SerializeField]
		private bool flipX = false;

		[SerializeField]
		private bool flipY = false;

		/// <summary>
		/// Mirrors left and right.
		/// </summary>
		public bool FlipX
		{
			get { return this.flipX; }
			set { this.flipX = value; }
		}

		/// <summary>
		/// Mirrors top and bottom.
		/// </summary>
		public bool FlipY
		{
			get { return this.flipY; }
			set { this.flipY = value; }
		}
	}
}
