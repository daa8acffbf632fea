/*
 * Describes one place on an avatar: a local position, rotation and scale (identity by default)
 * that Skin applies to created objects, a draw order that sprite attachments use as their sorting
 * order, a link back to the avatar, and a locked flag with no setter, so only serialized data sets
 * it.
 */
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.Serialization;

namespace GarneNia.Character
{
	public class Slot : ScriptableObject
	{
		[SerializeField]
		private int drawOrder;

		[SerializeField]
		[VerifyNotNull]
		private Avatar avatar;

		[SerializeField]
		private bool locked;

		[SerializeField]
		private Vector3 position = Vector3.zero;

		[SerializeField]
		private Quaternion rotation = Quaternion.identity;

		[SerializeField]
		private Vector3 scale = Vector3.one;

		public Vector3 Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}

		public Quaternion Rotation
		{
			get
			{
				return rotation;
			}
			set
			{
				rotation = value;
			}
		}

		public Vector3 Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		public int DrawOrder
		{
			get
			{
				return drawOrder;
			}
			set
			{
				drawOrder = value;
			}
		}

		public Avatar Avatar
		{
			get
			{
				return avatar;
			}
			set
			{
				avatar = value;
			}
		}

		public bool Locked
		{
			get
			{
				return locked;
			}
		}
	}
}
