using UnityEngine;

namespace elbeRo.Platform.Social
{
	/// <summary>
	/// The settings asset a social platform manager is initialized with.
	/// </summary>
	public class SocialSettings : ScriptableObject
	{
	}
}
