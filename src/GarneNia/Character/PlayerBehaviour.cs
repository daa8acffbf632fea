/*
 * Avatar behaviour allowed once per object, holding an inspector array of avatars checked by the
 * VerifyContiguous attribute.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using UnityEngine;

namespace GarneNia.Character
{
	[AddComponentMenu("Raltarix/Player Behaviour")]
	[elbeRo.Attributes.DisallowMultipleComponent(typeof(PlayerBehaviour))]
	public sealed class PlayerBehaviour : AvatarBehaviour
	{
		[SerializeField]
		[VerifyContiguous]
		private Avatar[] avatars;
	}
}
