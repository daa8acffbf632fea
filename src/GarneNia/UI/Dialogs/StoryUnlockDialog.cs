/*
 * Shows an episode's title, ticket cost and thumbnail, and lets the player spend tickets to unlock
 * it or open the in-app shop on its gems or tickets page. OnAwake hooks the button clicks once and
 * creates the two text animators. OnEnable hooks and resumes the animators, and OnDisable unhooks
 * and pauses them. An unlock first checks the local player's ticket balance. It then shows the
 * progress dialog and blocks input while the request runs, and restores both in the callback. It
 * moves on to the loading dialog only when the episode now reports itself unlocked.
 */
namespace GarneNia.UI.Dialogs
{
    using GarneNia.Extensions;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.UI;
    using elbeRo.UI.UGUI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Dialog to unlock a story.
    /// </summary>
    [AddComponentMenu("Raltarix/UI/Dialogs/Dialog: Story Unlock")]
    public class StoryUnlockDialog : AbstractEpisodeDialog<StoryUnlockDialog>
    {
        ///<summary>The shop game object.</summary>
        [SerializeField]
        [HeaderAttribute("Gems")]
        [VerifyNotNull]
        private GameObject shopGemsButton;
        ///<summary>The gems text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text gems;

        ///<summary>The shop game object.</summary>
        [SerializeField]
        [HeaderAttribute("Tickets")]
        [VerifyNotNull]
        private GameObject shopTicketsButton;
        ///<summary>The tickets text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text tickets;

        ///<summary>The unlock game object.</summary>
        [SerializeField]
        [HeaderAttribute("Misc")]
        [VerifyNotNull]
        private GameObject unlockButton;
        ///<summary>The title text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text headlineText;
        ///<summary>The ticket costs text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text ticketCostsText;
        /// <summary>Preview images for story and season.</summary>
        [SerializeField]
        [VerifyNotNull]
        private RawImage previewImage;
        

        /// <summary>
        /// Created in OnAwake. OnDisable checks it for null, but OnEnable uses it directly.
        /// </summary>
        private TicketsTextAnimator TicketsTextAnimator
        { get; set; }

        private GemsTextAnimator GemsTextAnimator
        { get; set; }
        
        #region AbstractMonoBehaviour
        protected override void OnAwake()
        {
            base.OnAwake();

            this.unlockButton.Get().onPointerClick += this.HandleUnlockButtonClickEvent;
            this.shopGemsButton.Get().onPointerClick += this.HandleShopGemsButtonClickEvent;
            this.shopTicketsButton.Get().onPointerClick += this.HandleShopTicketsButtonClickEvent;

            // OnEnable calls HookEvents and Continue on these without a null check, so they must
            // exist before the first OnEnable.
            this.TicketsTextAnimator = new TicketsTextAnimator(this.tickets, 0.05f);
            this.GemsTextAnimator = new GemsTextAnimator(this.gems, 0.05f);
        }
        
        protected override void OnEnable()
        {
            base.OnEnable();
            this.TicketsTextAnimator.HookEvents();
            this.TicketsTextAnimator.Continue();
            this.GemsTextAnimator.HookEvents();
            this.GemsTextAnimator.Continue();
        }

        private void OnDisable()
        {
            // The null checks let OnDisable run even if the animators were never created.
            if (this.TicketsTextAnimator != null)
            {
                this.TicketsTextAnimator.UnHookEvents();
                this.TicketsTextAnimator.Pause();
            }

            if (this.GemsTextAnimator != null)
            {
                this.GemsTextAnimator.UnHookEvents();
                this.GemsTextAnimator.Pause();
            }
        }

        #endregion

        #region AbstractMonoBehaviour

        /// <summary>Updates the data.</summary>
        protected override void UpdateDataInternal()
        {
            // All three values come from CurrentEpisode. The cost uses ToCredits, the same
            // formatting GUIUtility applies to the ticket balance.
            this.headlineText.text = this.CurrentEpisode.Title;
            this.ticketCostsText.text = this.CurrentEpisode.Cost.ToCredits();
            this.previewImage.ApplyTexture(this.CurrentEpisode.ImageThumbnail, true, false);
        }

        #endregion

        #region Private Methods

        private void HandleShopGemsButtonClickEvent(GameObject button)
        {
            GarneNia.UI.Dialogs.IAP.IAPShopDialog.Instance.Show("gems");
        }

        private void HandleShopTicketsButtonClickEvent(GameObject button)
        {
            GarneNia.UI.Dialogs.IAP.IAPShopDialog.Instance.Show("tickets");
        }

        private void HandleUnlockButtonClickEvent(GameObject button)
        {
            // The balance is checked before any request is sent. When it is short, only a message
            // is shown and interactivity is left unchanged.
            if (Player.LocalPlayer.Instance.HasEnoughCurrency(Player.Currency.Tickets, this.CurrentEpisode.Cost))
            {
                ProgressDialog.Instance.Show(); // This is intentional. Synchronization is done through the subscribed events of ProgressDialog.
                // Input stays off until the unlock callback runs, so the unlock button cannot
                // start a second request while one is pending.
                this.SetInteractable(false);
                Player.LocalPlayer.Instance.UnlockEpisode(
                    this.CurrentEpisode,
                    (success) =>
                        {
                            ProgressDialog.Instance.Hide();
                            // The progress dialog and interactivity are restored whether the
                            // unlock succeeded or failed.
                            this.SetInteractable(true);

                            if (success)
                            {
                                // A successful result alone does not close the dialog; the episode
                                // must also report itself unlocked. Otherwise the dialog stays
                                // open and interactive.
                                if (this.CurrentEpisode.IsEpisodeUnlocked)
                                {
                                    this.Hide();
                                    LoadingDialog.Instance.Show(
                                        this.CurrentEpisode,
                                         null);
                                }
                            }
                        });
            }
            else
            {
                MessageUtility.ShowNotEnoughTicketsMessage();
            }
        }

        #endregion
    }
}
