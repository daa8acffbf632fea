namespace GarneNia.UI.Menus
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using GarneNia.Player;
    using GarneNia.UI.Dialogs;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Attributes;
    using elbeRo.General;
    using elbeRo.Singleton;
    using elbeRo.UI;
    using elbeRo.UI.Window;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    /// <summary>
    /// The splash screen of the game.
    /// </summary>
    /// <seealso cref="AbstractMenu" />
    [AddComponentMenu("Raltarix/UI/Menus/Menu: Splash Screen")]
    public class SplashScreen : AbstractMenu
    {
        /// <summary>The next menu.</summary>
        [SerializeField]
        [WindowField(typeof(AbstractMenu))]
        [VerifyNotNullOrEmpty]
        private string nextMenu = string.Empty;
        /// <summary>The duration time before switching to another menu.</summary>
        [SerializeField]
        private float duration = 3.0f;
        /// <summary>The wait and finish coroutine.</summary>
        private elbeRo.General.Coroutine finishCoroutine;
        
        /// <summary>
        /// See <see cref="elbeRo.General.AbstractMonoBehaviour.OnEnable" />
        /// </summary>
        /// <seealso cref="elbeRo.General.AbstractMonoBehaviour" />
        protected override void OnEnable()
        {
            base.OnEnable();

            // The wait starts on every enable, so showing the splash again restarts its timer and
            // player load.
            this.finishCoroutine = elbeRo.General.Coroutine.Create(this.WaitAndFinishSplashScreen(this.duration));

            // Lowers the frame rate to 30 while the splash is shown; it is not restored here.
            Application.targetFrameRate = 30;

            this.ShowActivityIndicator();
        }

        private void OnDisable()
        {
            this.HideActivityIndicator();
        }

        private void ShowActivityIndicator()
        {
            // The Handheld indicator is started on enable and stopped on disable, so the two must
            // stay paired.
            Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
            Handheld.StartActivityIndicator();
        }

        private void HideActivityIndicator()
        {
            Handheld.StopActivityIndicator();
        }

        /// <summary>
        /// Waits the and finish splash screen.
        /// </summary>
        /// <param name="delay">The delay.</param>
        /// <returns>IEnumerator coroutine.</returns>
        private IEnumerator WaitAndFinishSplashScreen(float delay)
        {
            // The player load starts only after the fixed delay, so the splash lasts at least
            // duration seconds.
            yield return new WaitForSeconds(delay);

            // Load the player record
            LocalPlayer.Instance.Load();
            // Waits until the player record is initialized. If not initialized this can cause wrong assumptions about
            // the game state and errors may occur. 
            while (!LocalPlayer.Instance.IsInitialized) { yield return null; }
            
            this.finishCoroutine = null;
            
            if (!string.IsNullOrEmpty(this.nextMenu))
            {
               // The splash is deactivated when switching, which stops its activity indicator
               // through OnDisable.
               MenuManager.Instance.ActivateMenu(this.nextMenu, null, MenuDeactivationType.Deactivate);
            }
            else
            {
                throw new NullReferenceException("Next menu is null!");
            }
        }
    }
}
