/*
 * Activates the load or save popup together with the fade backdrop, and hides all three on close.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

public class EditorPopupManagerView : EventView
{
    public GameObject fade;
    public GameObject loadLevelPopup;
    public GameObject saveLevelPopup;

    public EditorPopupManagerView()
    {
    }

    public void ShowLoadPopup()
    {
        loadLevelPopup.SetActive(true);
        fade.SetActive(true);
    }

    public void ShowSavePopup(bool SaveAsGZip)
    {
        saveLevelPopup.SetActive(true);
        var sp = saveLevelPopup.GetComponent<SaveLevelPopupView>();
        // The flag is passed to the popup component each time it is shown, so the latest request's
        // value applies.
        sp.SaveAsGZip = SaveAsGZip;
        fade.SetActive(true);
    }

    public void OnPopupClose()
    {
        // Both popups are hidden, whichever one was open.
        saveLevelPopup.SetActive(false);
        loadLevelPopup.SetActive(false);
        fade.SetActive(false);
    }
}
