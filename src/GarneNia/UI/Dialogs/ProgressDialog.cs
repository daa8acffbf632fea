using System;

namespace GarneNia.UI.Dialogs
{
    /// <summary>
    /// The main dialog class.
    /// <para>
    /// Use this class and it's inheritance's to present the player with a variety of dialogs.
    /// These are useful for sharing content with the player and for increasing the lifetime value
    /// of the player to the game-world.
    /// </para>
    /// </summary>
    ///
    /// ----------------------------------------------------------------------------------------------------------------
    [UnityEngine.AddComponentMenu("GarneNia/UI/Dialogs/UI: Progress Dialog")]
    public sealed class ProgressDialog : AbstractDialog<ProgressDialog>
    {
        /// <summary>
        /// Shows this instance.
        /// </summary>
        public void Show()
        {
            ShowInternal();
        }

        /// <summary>
        /// Nothing to do here; a busy overlay offers no default action, so it is left empty
        /// deliberately and must not hide itself.
        /// </summary>
        protected override void PerformDefaultAction()
        {

        }

        /// <summary>
        /// Holds no data to refresh, so there is nothing to update when the dialog is shown.
        /// </summary>
        protected override void UpdateDataInternal()
        {

        }
    }
}
