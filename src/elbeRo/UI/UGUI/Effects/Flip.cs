using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI.Effects
{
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
			get { return flipX; }
			set { flipX = value; }
		}

		/// <summary>
		/// Mirrors top and bottom.
		/// </summary>
		public bool FlipY
		{
			get { return flipY; }
			set { flipY = value; }
		}
	}
}
