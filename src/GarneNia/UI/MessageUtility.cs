/*
 * Static helpers that show the shared MessageBoxDialog with localized headlines, messages and
 * button labels. Only the three generic methods check SuppressUI. When it is set they show
 * nothing, and the OK and OK/Cancel variants call the confirm callback directly, as if OK had been
 * pressed. The other helpers use fixed localization keys, ignore SuppressUI and always open the
 * dialog.
 */
using System;
using elbeRo.Extensions;
using GarneNia.UI.Dialogs;
using GarneNia.UI.Dialogs.IAP;

namespace GarneNia.UI
{
    public static class MessageUtility
    {
        /// <summary>
        /// A global switch that any caller can set. It affects only ShowMessageBox,
        /// ShowOKMessageBox and ShowOKCancelMessageBox.
        /// </summary>
        public static bool SuppressUI { get; set; }

        /// <summary>
        /// Title and content are localization keys that go through GetLocalized. This box has no
        /// explicit button.
        /// </summary>
        public static void ShowMessageBox(string title, string content)
        {
            if (SuppressUI)
            {
                return;
            }

            MessageBoxDialog.Instance.Show(title.GetLocalized(), content.GetLocalized());
        }

        /// <summary>
        /// Example: with SuppressUI set, ShowOKMessageBox("A", "B", confirmCallback: f) calls f
        /// once and opens no dialog. With a null callback it does nothing.
        /// </summary>
        public static void ShowOKMessageBox(string title, string content, string okButtonLabel = "Button.Label.OK", Action confirmCallback = null)
        {
            if (SuppressUI)
            {
                if (confirmCallback != null)
                {
                    confirmCallback.Invoke();
                }
                return;
            }

            MessageBoxDialog.ButtonCallback okButton = new MessageBoxDialog.ButtonCallback(okButtonLabel.GetLocalized(), confirmCallback);

            MessageBoxDialog.Instance.Show(title.GetLocalized(), content.GetLocalized(), okButton);
        }


        /// <summary>
        /// When suppressed, only confirmCallback runs. cancelCallback is never called on that path.
        /// </summary>
        public static void ShowOKCancelMessageBox(string title, string content, string okButtonLabel = "Button.Label.OK",
                                                  string cancelButtonLabel = "Button.Label.Cancel", Action confirmCallback = null, Action cancelCallback = null)
        {
            if (SuppressUI)
            {
                if (confirmCallback != null)
                {
                    confirmCallback.Invoke();
                }
                return;
            }

            MessageBoxDialog.ButtonCallback okButton = new MessageBoxDialog.ButtonCallback(okButtonLabel.GetLocalized(), confirmCallback);
            MessageBoxDialog.ButtonCallback cancelButton = new MessageBoxDialog.ButtonCallback(cancelButtonLabel.GetLocalized(), cancelCallback);

            MessageBoxDialog.Instance.Show(title.GetLocalized(), content.GetLocalized(), okButton, cancelButton);
        }

        /// <summary>
        /// The shop button comes before cancel and opens the IAP shop with "tickets"; cancel has no
        /// callback.
        /// </summary>
        public static void ShowNotEnoughTicketsMessage()
        {
            MessageBoxDialog.ButtonCallback cancelButton = new MessageBoxDialog.ButtonCallback("Button.Label.Cancel".GetLocalized());
            MessageBoxDialog.ButtonCallback shopButton = new MessageBoxDialog.ButtonCallback("Button.Label.GoToShop".GetLocalized(), () =>
            {
                IAPShopDialog.Instance.Show("tickets");
            });

            MessageBoxDialog.Instance.Show("MessageBox.Headline.InsufficientTickets".GetLocalized(), "MessageBox.Message.InsufficientTickets".GetLocalized(), shopButton, cancelButton);
        }

        /// <summary>
        /// Same layout as the tickets message, but the shop opens with "gems".
        /// </summary>
        public static void ShowNotEnoughGemsMessage()
        {
            MessageBoxDialog.ButtonCallback cancelButton = new MessageBoxDialog.ButtonCallback("Button.Label.Cancel".GetLocalized());
            MessageBoxDialog.ButtonCallback shopButton = new MessageBoxDialog.ButtonCallback("Button.Label.GoToShop".GetLocalized(), () =>
            {
                IAPShopDialog.Instance.Show("gems");
            });

            MessageBoxDialog.Instance.Show("MessageBox.Headline.InsufficientGems".GetLocalized(), "MessageBox.Message.InsufficientGems".GetLocalized(), shopButton, cancelButton);
        }

        public static void ShowGenericBaaSError()
        {
            MessageBoxDialog.ButtonCallback okButton = new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized());
            MessageBoxDialog.Instance.Show("MessageBox.Headline.GenericBaaSError".GetLocalized(), "MessageBox.Message.GenericBaaSError".GetLocalized(), okButton);
        }

        /// <summary>
        /// Retry is the only button, and pressing it calls retryCallback.
        /// </summary>
        public static void ShowOfflineMessage(Action retryCallback)
        {
            MessageBoxDialog.ButtonCallback retryButton = new MessageBoxDialog.ButtonCallback("Button.Label.Retry".GetLocalized(), retryCallback);
            MessageBoxDialog.Instance.Show("MessageBox.Headline.Offline".GetLocalized(), "MessageBox.Message.Offline".GetLocalized(), retryButton);
        }

        public static void ShowPlayerDetailsError()
        {
            MessageBoxDialog.ButtonCallback okButton = new MessageBoxDialog.ButtonCallback("Button.Label.OK".GetLocalized());
            MessageBoxDialog.Instance.Show("MessageBox.Headline.PlayerDetailsError".GetLocalized(), "MessageBox.Message.PlayerDetailsError".GetLocalized(), okButton);
        }

        /// <summary>
        /// The button label here is the literal "OK" rather than a key passed through GetLocalized.
        /// </summary>
        public static void ShowPreviousEpisodeNotFinishedMessageBox()
        {
            MessageBoxDialog.Instance.Show("MessageBox.Headline.PreviousEpisodeNotFinished".GetLocalized(), "MessageBox.Message.PreviousEpisodeNotFinished".GetLocalized(),
                                       new MessageBoxDialog.ButtonCallback("OK"));
        }

        public static void ShowPreviousEpisodeNotUnlockedMessageBox()
        {
            MessageBoxDialog.Instance.Show("MessageBox.Headline.PreviousEpisodeNotUnlocked".GetLocalized(), "MessageBox.Message.PreviousEpisodeNotUnlocked".GetLocalized(),
                                       new MessageBoxDialog.ButtonCallback("OK"));
        }

        /// <summary>
        /// Yes runs confirmCallback. No has no callback, so declining only closes the box.
        /// </summary>
        public static void ShowConfirmShowAnAdMessageBox(Action confirmCallback)
        {
            MessageBoxDialog.ButtonCallback yesButton = new MessageBoxDialog.ButtonCallback("Button.Label.Yes".GetLocalized(), confirmCallback);
            MessageBoxDialog.ButtonCallback noButton = new MessageBoxDialog.ButtonCallback("Button.Label.No".GetLocalized());
            MessageBoxDialog.Instance.Show("MessageBox.Headline.ConfirmWatchAd".GetLocalized(), "MessageBox.Message.ConfirmWatchAd".GetLocalized(), yesButton, noButton);
        }
    }
}
