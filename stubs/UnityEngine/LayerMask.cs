// Stand-in of the Unity engine (not the engine): a set of layers as bits.
namespace UnityEngine
{
	using System;

	[Serializable]
	public struct LayerMask
	{
		[SerializeField]
		private int m_Mask;

		public int value { get { return this.m_Mask; } set { this.m_Mask = value; } }

		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
	}
}
