using elbeRo.Audio;
using elbeRo.Database;
using UnityEngine;

namespace GarneNia.Audio
{
    /// <summary>
    /// IdAsset entry wrapping one inspector-assigned AudioObject; Audio returns null while none is
    /// assigned.
    /// </summary>
    public class AudioSettings : IdAsset
    {
        #region Fields --------------------------------------------------------------------

        [SerializeField]
        private AudioObject audio = null;

        #endregion Fields -----------------------------------------------------------------

        #region Properties ----------------------------------------------------------------

        public AudioObject Audio { get { return audio; } }

        #endregion Properties -------------------------------------------------------------
    }
}
