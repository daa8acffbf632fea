/*
 * Shows a character with a headline and name, plays intro music while enabled, and hides itself
 * after a fixed delay. Show records the character and headline key, then passes ShowInternal a
 * callback that starts the hide timer. The deferred UpdateDataInternal fills in the texts and
 * spawns a fresh avatar under avatarParent. Disabling the dialog stops any pending hide and
 * destroys the avatar. The AvatarInstance setter lets the editor place an avatar only outside play
 * mode.
 */
using GarneNia.Character;
using GarneNia.Player;
using elbeRo;
using elbeRo.Audio;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.General;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Coroutine = elbeRo.General.Coroutine;

namespace GarneNia.UI.Dialogs
{
    [AddComponentMenu("Raltarix/UI/Dialogs/UI: Character Introduction Dialog")]
    [ExecuteInEditMode]
    public class CharacterIntroductionDialog : AbstractDialog<CharacterIntroductionDialog>
    {
        [SerializeField]
        [VerifyNotNull]
        private Transform avatarParent;
        /// <summary>
        /// Localization key used when Show gets a null or empty headline.
        /// </summary>
        [SerializeField, LocalizedString]
        private string defaultHeadline = "Dialog.CharacterIntroduction.Headline.Default";
        [SerializeField]
        [VerifyNotNull]
        private Text headlineText;
        [SerializeField]
        [VerifyNotNull]
        private Text characterNameText;
        /// <summary>
        /// Seconds the hide timer waits before hiding the dialog.
        /// </summary>
        [SerializeField]
        private float duration;
        [SerializeField]
        [VerifyNotNull]
        private Animator animator;
        [SerializeField]
        [VerifyNotNull]
        private AudioObject characterIntroMusic;

        /// <summary>
        /// Key that is actually shown; Show sets it from the caller's headline or from
        /// defaultHeadline.
        /// </summary>
        private string targetHeadline = "Dialog.CharacterIntroduction.Headline.Default";
        private ICharacterRecord currentCharacter;
        private GameObject avatarInstance;
        private Coroutine hideCoroutine;
        private AudioObjectComponent musicInstance;
		
		#region Properties
        public GameObject AvatarInstance
        {
            get { return avatarInstance; }
            set
            {
                // Throws in play mode and in player builds, so an avatar can be assigned this way
                // only in editor edit mode (see ExecuteInEditMode). The previous instance is not
                // destroyed here.
                if (Application.isPlaying || !Application.isEditor)
                {
                    throw new elbeRo.Exceptions.EditorOnlyException();
                }
                avatarInstance = value;
                if (avatarInstance)
                {
                    // Parents the avatar to avatarParent and resets its local transform, so it
                    // sits at the parent's origin at unit scale.
                    avatarInstance.transform.SetParent(avatarParent);
                    avatarInstance.transform.localScale = Vector3.one;
                    avatarInstance.transform.localPosition = Vector3.zero;
                    avatarInstance.transform.localRotation = Quaternion.identity;
                }
            }
        }
		#endregion

        protected override void OnEnable()
        {
            base.OnEnable();
            musicInstance = AudioManager.Play(characterIntroMusic);
        }

        private void OnDisable()
        {
            // Stops a pending hide so it cannot fire after the dialog is disabled.
            if (hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }
            DestroyAvatar();
        }

        public void Show(ICharacterRecord characterRecord, string headline = null)
        {
            // For example, Show(record) and Show(record, "") both display defaultHeadline.
            targetHeadline = string.IsNullOrEmpty(headline) ? defaultHeadline : headline;
            currentCharacter = characterRecord;
            ShowInternal(() => HideWithDelay(duration));
        }

        protected override void UpdateDataInternal()
        {
            SetCharacter(currentCharacter);
        }

        private void SetCharacter(ICharacterRecord characterRecord)
        {
            headlineText.text = targetHeadline.GetLocalized();
            characterNameText.text = characterRecord.GetLocalizedName();
            // Removes any previous avatar first, so at most one instance exists under
            // avatarParent.
            DestroyAvatar();
            if (characterRecord != null)
            {
                // Spawned with the "Neutral" argument; a null record leaves the avatar slot empty.
                AvatarRuntime avatar = Character.Avatar.Instantiate(characterRecord, avatarParent, null, "Neutral");
                avatarInstance = avatar.gameObject;
            }
        }

        private void HideWithDelay(float delay)
        {
            // Restarts the timer: a second Show before the delay ends cancels the first countdown.
            StopHideCoroutine();
            hideCoroutine = Coroutine.Create(WaitAndHide(delay));
        }

        private void StopHideCoroutine()
        {
            if (hideCoroutine != null)
            {
                hideCoroutine.KillCoroutine();
                hideCoroutine = null;
            }
        }

        private IEnumerator WaitAndHide(float duration)
        {
            yield return new WaitForSeconds(duration);
            // Cleared before Hide, so if hiding disables the dialog, OnDisable finds no coroutine
            // to kill and leaves this running one alone.
            hideCoroutine = null;
            Hide();
        }

        public void DestroyAvatar()
        {
            if (avatarInstance)
            {
                avatarInstance.Destroy();
                avatarInstance = null;
            }
        }

        [ContextMenu("Test")]
        private void Test()
        {
            if (LocalPlayer.Instance.IsInitialized)
            {
                Show(LocalPlayer.Instance.Record.PlayerCharacterRecord);
            }
        }
    }
}
