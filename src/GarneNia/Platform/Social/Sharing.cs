/*
 * Captures a screenshot into the persistent data folder and then returns a coroutine that waits
 * for the file. Outside the editor, that coroutine records a tracking event and opens the native
 * share sheet with the image.
 */
using System.Collections;
using GarneNia.Platform.Tracking;
using System.IO;
using UnityEngine;

namespace GarneNia.Platform.Social
{
    public static class Sharing
    {
        public const string ScreenShotName = "Screenshot.png";

        public static IEnumerator ShareScreenshot()
        {
            var screenShotPath = Path.Combine(Application.persistentDataPath, ScreenShotName);
            var path = Application.isEditor ? screenShotPath : ScreenShotName;
                        
            // Removes the previous screenshot, so the wait below does not pick up an old file.
            File.Delete(screenShotPath);
            Application.CaptureScreenshot(path);
            return DelayedShare(screenShotPath);
        }

        private static IEnumerator DelayedShare(string screenShotPath)
        {
            // Polls every 0.05 seconds with no timeout, so the share happens only once the file
            // appears at this path.
            while (!File.Exists(screenShotPath))
            {
                yield return new WaitForSeconds(0.05f);
            }

            if (!Application.isEditor)
            {
                TrackingManager.AddScreenshotTakenEvent();
                NativeShare.Share(string.Empty, screenShotPath, string.Empty, string.Empty, "image/png", true, "Select Sharing App");
            }
        }
    }
}
