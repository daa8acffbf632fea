/*
 * Opens and closes a control menu by playing "OpenMenu" or "CloseMenu" on the layout group's
 * Animator, then after 0.3 s sets raycast targeting on the home and screenshot button images to
 * match. isOpen turns either call into a no-op when the menu is already in that state. Once the
 * menu has been opened, holding the primary mouse button while it is open closes it half a second
 * later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using GarneNia.UI.Dialogs;

namespace GarneNia.Scripts.UI.Modals
{
    /// <summary>
    /// Controls the opening and closing animation.
    /// </summary>
    public class ControlMenuModal : AbstractDialog<ControlMenuModal>
    {
        public RectTransform ControlLayoutGroup;
        public bool isOpen;
        /// <summary>
        /// Set on the first OpenMenu and never cleared, so the click-to-close check stays off until
        /// the menu has been opened once.
        /// </summary>
        private bool beenOpened;
        public Image HomeButtonImage;
        public Image ScreenshotButtonImage;

        public void Show()
        {
            Debug.Log("Show");
            ShowInternal();
        }

        public void Hide()
        {
            Debug.Log("Hide");
        }

        protected override void UpdateDataInternal()
        {
            // A delayed close starts on every call made while the button is held; the isOpen guard
            // in CloseMenu makes the later ones return early.
            if (isOpen && beenOpened && UnityEngine.Input.GetMouseButton(0))
            {
                StartCoroutine(CloseMenuAfterShortWait());
            }
        }

   
        IEnumerator CloseMenuAfterShortWait()
        {
            yield return new WaitForSeconds(0.5f);
            CloseMenu();
        }


        public void UpdateMenu(bool open)
        {
            if (open)
            {
                OpenMenu();
            }
            else
            {
                CloseMenu();
            }
        }

        public void OpenMenu()
        {
            if (isOpen)
            {
                return;
            }
            isOpen = true;
            beenOpened = true;
            ControlLayoutGroup.GetComponent<Animator>().Play("OpenMenu");
            gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
            StartCoroutine(ToggleButtonsRaycasting(true));
        }

        public void CloseMenu()
        {
            if (!isOpen)
            {
                return;
            }
            isOpen = false;
            ControlLayoutGroup.GetComponent<Animator>().Play("CloseMenu");
            gameObject.transform.localScale = new Vector3(1f, 1f, 0f);
            StartCoroutine(ToggleButtonsRaycasting(false));
        }

        /// <summary>
        /// Open and close use the same 0.3 s delay, so when both are called within that window, the
        /// coroutine started last applies its setting last.
        /// </summary>
        IEnumerator ToggleButtonsRaycasting(bool toEnable)
        {
            yield return new WaitForSeconds(0.3f);
            if (toEnable)
            {
                HomeButtonImage.raycastTarget = true;
                ScreenshotButtonImage.raycastTarget = true;
            }
            else
            {
                HomeButtonImage.raycastTarget = false;
                ScreenshotButtonImage.raycastTarget = false;
            }
        }
    }
}
