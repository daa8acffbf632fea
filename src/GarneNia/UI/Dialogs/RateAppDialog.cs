/*
 * Keeps a count of rate-app prompts and the time of the last one in PlayerPrefs, and raises the
 * rating alert through the SDK. Show requests the alert, then immediately increments the count and
 * calls onClose, and only after that stores the current local time. Callers can read
 * HasNotBeenShownBefore or LastShownDateTime to decide whether to prompt again.
 */
using System;
using UnityEngine;

namespace GarneNia.UI.Dialogs
{
    public static class RateAppDialog
    {
        public const string NumberOfTimesShownKey = "NumberOfTimesRateAppDialogShown";
        public const string LastShownDateTimeKey = "LastShownDateTime";

        //----------------------------------------------------------------------

        public static bool HasNotBeenShownBefore
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as never
            // shown.
            get { return NumberOfTimesShown == 0; }
        }

        //----------------------------------------------------------------------

        public static int NumberOfTimesShown
        {
            get { return PlayerPrefs.GetInt(NumberOfTimesShownKey); }
            set { PlayerPrefs.SetInt(NumberOfTimesShownKey, value); }
        }

        //----------------------------------------------------------------------

        public static DateTime LastShownDateTime
        {
            get
            {
                long dateTimeTicks = 0;

                // A missing key falls back to "0", and text that fails to parse leaves
                // dateTimeTicks at 0, so both cases yield DateTime.MinValue.
                long.TryParse(PlayerPrefs.GetString(LastShownDateTimeKey, "0"), out dateTimeTicks);

                return new DateTime(dateTimeTicks);
            }

            set
            {
                // Stored as tick-count text because PlayerPrefs has no long or DateTime type.
                PlayerPrefs.SetString(LastShownDateTimeKey, value.Ticks.ToString());
            }
        }

        //----------------------------------------------------------------------

        public static void Show(Action onClose = null)
        {
            Action privClose = () =>
            {
                NumberOfTimesShown++;

                if (onClose != null)
                {
                    onClose();
                }
            };

            Helpshift.HelpshiftSdk.getInstance().showAlertToRateAppWithURL(string.Format("market://details?id={0}", Application.identifier));

            // privClose runs synchronously here, not when the alert is dismissed, so the count
            // rises and onClose fires before LastShownDateTime is updated.
            privClose();

            LastShownDateTime = DateTime.Now;
        }
    }
}
