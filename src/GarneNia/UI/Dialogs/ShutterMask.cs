using elbeRo.UI.Window;
using System;
using UnityEngine;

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
    [UnityEngine.AddComponentMenu("GarneNia/UI/Dialogs/UI: Shutter Mask")]
    public sealed class ShutterMask : AbstractDialog<ShutterMask>
    {
        /// <summary>
        /// Shows this instance.
        /// </summary>
        public void Show(Action onCompleted = null)
        {
            // Only asks to show when the mask is hiding; otherwise the caller is still told it is
            // complete so a waiting sequence never stalls.
            if (IsHiding)
            {
                // Passes the onHide handler through so hiding can run its own follow-up.
                ShowInternal(onCompleted, onHide);
            }
            else
            {
                Debug.Log("Shutter Mask already shown, continuing..");

                if (onCompleted != null)
                {
                    onCompleted();
                }
            }
        }

        /// <summary>
        /// The mask only covers the screen and has no default action.
        /// </summary>
        protected override void PerformDefaultAction()
        {

        }

        protected override void UpdateDataInternal()
        {

        }
    }
}
