/*
 * Opens and closes the editor's load and save popups. Opening first dispatches DisableInputRequest
 * so camera input stops, then shows the popup through the view and announces it with an
 * EditorPopupEvents event. PopupClose re-enables input and hides every popup.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class EditorPopupManagerMediator : EventMediator<EditorPopupManagerView>
{
    public EditorPopupManagerMediator()
    {
    }

    public override void OnRegister()
    {
        dispatcher.AddListener(EditorEvents.ShowLoadPopup, OnShowLoadPopup);
        dispatcher.AddListener(EditorEvents.ShowSavePopup, OnShowSavePopup);
        dispatcher.AddListener(EditorPopupEvents.PopupClose, OnPopupClose);
    }

    private void OnPopupClose(IEvent payload)
    {
        dispatcher.Dispatch(EditorEvents.EnableInputRequest);
        view.OnPopupClose();
    }

    private void OnShowLoadPopup(IEvent payload)
    {
        dispatcher.Dispatch(EditorEvents.DisableInputRequest);
        view.ShowLoadPopup();
        dispatcher.Dispatch(EditorPopupEvents.ShowLoadPopup);
    }

    private void OnShowSavePopup(IEvent payload)
    {
        dispatcher.Dispatch(EditorEvents.DisableInputRequest);
        // The payload bool tells the save popup whether to save as GZip.
        view.ShowSavePopup((bool)payload.data);
        dispatcher.Dispatch(EditorPopupEvents.ShowSavePopup);
    }
}
