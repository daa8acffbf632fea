/*
 * Opens and closes a control menu by playing the OpenMenu and CloseMenu Animator states on
 * ControlLayoutGroup, with isOpen recording the current state. The home and screenshot button
 * images start or stop taking raycasts 0.3 seconds after each change. While the menu is open,
 * holding the left mouse button closes it half a second later.
 */
using GarneNia;
using GarneNia.UI.Dialogs;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControlMenu : MonoBehaviour
{
    public RectTransform ControlLayoutGroup;

    public bool isOpen = false;

    private bool beenOpened = false;

    public Image HomeButtonImage, ScreenshotButtonImage;

    private void Update()
    {
        // Before the first OpenMenu, and whenever the menu is closed, clicks are ignored here.
        if (!isOpen || !beenOpened)
        {
            return;
        }

        // This is true on every frame the button is held, so several close coroutines can start.
        // CloseMenu returns early once isOpen is false, so only the first to finish has an effect.
        if (Input.GetMouseButton(0))
        {
            StartCoroutine(CloseMenuAfterShortWait());
        }
    }

    private IEnumerator CloseMenuAfterShortWait()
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
        // Repeat calls do nothing, so the animation and the raycast toggle are not restarted.
        if (isOpen)
        {
            return;
        }

        isOpen = true;
        beenOpened = true;

        ControlLayoutGroup.GetComponent<Animator>().Play("OpenMenu");
        gameObject.transform.localScale = new Vector3(0, 0, 0);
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
        gameObject.transform.localScale = new Vector3(1, 1, 0);
        StartCoroutine(ToggleButtonsRaycasting(false));
    }

    private IEnumerator ToggleButtonsRaycasting(bool toEnable)
    {
        // If open and close are both called within this delay, both coroutines finish in the order
        // they started, so the last call decides whether the buttons take clicks.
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
