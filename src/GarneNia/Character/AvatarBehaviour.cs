using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using StoryTime.Characters;
using UnityEngine;

namespace GarneNia.Character
{
    /// <summary>
    /// Tagged so that a GameObject holds a single AvatarBehaviour; the avatar field is set in the
    /// inspector and marked for a non-null check.
    /// </summary>
    [AddComponentMenu("Raltarix/Avatar Behaviour")]
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(AvatarBehaviour))]
    public class AvatarBehaviour : AbstractCharacterBehaviour
    {
        #region Fields - enviroment only -------------------------------

        [SerializeField]
        [VerifyNotNull]
        private Avatar avatar;

        #endregion Fields - enviroment only ----------------------------
        
        #region Properties -------------------------------------------

        public Avatar Avatar { get { return avatar; } set { avatar = value; } }

        #endregion Properties ----------------------------------------
    }
}
