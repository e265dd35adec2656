/*
 * Creates and removes popups under one container. ShowPopup instantiates the prefab of the first
 * entry whose enum matches, so the list must contain an entry for every requested value. The
 * container's Image is enabled on open and disabled on close, and each change is announced on the
 * view's dispatcher.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PopupManagerView : strange.extensions.mediation.impl.EventView
{
    public List<PopupObjects> popups;
    public Transform popupContainer;

    public void ShowPopup(Popups data)
    {
        var popup = popups.Find(i => i.popupEnum == data);

        CreatePopup(popup.popupPrefab);
    }

    public void ClosePopup(GameObject popup)
    {
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
        Destroy(popup);
        popupContainer.GetComponent<Image>().enabled = false;

        dispatcher.Dispatch(PopupEvents.PopupClosed, popup);
    }

    private void CreatePopup(GameObject popup)
    {
        var temp = Instantiate(popup, popupContainer);

        temp.transform.localScale = Vector3.zero;
        // SetUpdate(true) runs the 0.15 s scale-in on unscaled time, so it still plays while
        // Time.timeScale is 0.
        temp.transform.DOScale(1, 0.15f).SetUpdate(true);

        popupContainer.GetComponent<Image>().enabled = true;

        dispatcher.Dispatch(PopupEvents.PopupOpened, temp);
    }
}
