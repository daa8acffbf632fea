/*
 * Displays a synchronization operation's status message and progress while it runs. Show opens the
 * dialog, writes an offline headline when no network is reachable, stores the operation and
 * subscribes to its status changes. Hide unsubscribes before hiding. Update polls the stored
 * operation's progress every frame, so the bar moves between status events. Each status event
 * refreshes the message and progress, and the dialog hides once the status reaches Synchronized.
 */
namespace GarneNia.UI.Dialogs
{
    using GarneNia.Extensions;
    using GarneNia.Platform.Data;
    using elbeRo.AssetVerifier.Attributes;
    using elbeRo.Extensions;
    using elbeRo.General;
    using elbeRo.UI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Class to handle synchronization process.
    /// </summary>
    [AddComponentMenu("Raltarix/UI/Dialogs/Dialogs: Sync Cloud Dialog")]
    public class SyncCloudDialog : AbstractDialog<SyncCloudDialog>
    {
        ///<summary>The status text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text text;
        ///<summary>The progress bar slider.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Slider progressBar;
        ///<summary>The progress percentage text.</summary>
        [SerializeField]
        [VerifyNotNull]
        private Text progressPercentage;
        /// <summary>The synchronization operation.</summary>
        private Player.Requests.IPlayerOperation synchronizationOperation;
        /// <summary> The offline localized text.</summary>
        private const string offlineLocalizedText = "SyncCloudDialog.Offline.Message";
        
        /// <summary>See <see cref="AbstractMonoBehaviour.Update"/>.</summary>
        protected override void Update()
        {
            base.Update();
            // This stays null until Show is first called, so there is no polling before then.
            if (this.synchronizationOperation != null)
            {
                this.UpdateProgress(this.synchronizationOperation.Progress);
            }
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="synchronizationProcess">The synchronization operation.</param>
        public void Show(Player.Requests.IPlayerOperation synchronizationProcess)
        {
            this.ShowInternal(null, null);

            // This offline headline uses a different localization key from the offline message
            // that the status handler writes.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                text.text = "MessageBox.Headline.Offline".GetLocalized();
            }

            // Each Show replaces the stored operation, and Hide unsubscribes only the operation
            // stored last.
            this.synchronizationOperation = synchronizationProcess;
            this.synchronizationOperation.OnStatusChanged += this.HandleSynchronizationStatusChangedEvent;
        }

        /// <summary>See <see cref="AbstractDialog.Hide(System.Action)"/>.</summary>
        public override bool Hide(System.Action onComplete = null)
        {
            if (this.synchronizationOperation != null)
            {
                // Unsubscribing before base.Hide keeps later status events from rewriting the text
                // of a dialog that is closing.
                this.synchronizationOperation.OnStatusChanged -= this.HandleSynchronizationStatusChangedEvent;
            }

            return base.Hide(onComplete);
        }

        /// <summary> See <see cref="AbstractDialog.UpdateDataInternal"/>.</summary>
        protected override void UpdateDataInternal()
        {
        }

        private void HandleSynchronizationStatusChangedEvent(Player.Requests.IPlayerOperation synchronizationProcess)
        {
            // While online, the status message is localized and title-cased. A null operation, an
            // empty message or an empty localization each leave the text empty.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                string message = synchronizationProcess != null
                                 ? synchronizationProcess.StatusMessage
                                 : string.Empty;

                string localized = string.IsNullOrEmpty(message)
                                   ? string.Empty
                                   : message.GetLocalized();

                this.text.text = string.IsNullOrEmpty(localized)
                                 ? string.Empty
                                 : localized.ToTitleCase();
            }
            else
            {
                // Offline, the fixed offline text replaces any status message, but the
                // Synchronized check and the progress update below still run.
                this.text.text = offlineLocalizedText.GetLocalized();
            }

            // Hiding here also unsubscribes this handler. Progress is still written once more
            // below.
            if (synchronizationProcess.CurrentStatus == Player.Requests.Status.Synchronized)
            {
                this.Hide();
            }

            this.UpdateProgress(synchronizationProcess.Progress);
        }

        /// <summary>Updates the progress bar and percentage.</summary>
        /// <param name="progress">The progress.</param>
        private void UpdateProgress(float progress)
        {
            // Update the progress bar
            this.progressBar.value = progress;
            // Update the progress percentage
            this.progressPercentage.text = progress.ToStringPercentage();
        }
    }
}
