/*
 * Fills the load pop-up with the edited level's name and the names of the levels when it opens and
 * passes its clear, load and close requests to the editor.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class LoadLevelPopupMediator : EventMediator<LoadLevelPopupView>
{
    public override void OnRegister()
    {
        DispatchToContext(EditorEvents.RequestLevelNames);
        DispatchToContext(EditorEvents.ClearLevel);
        DispatchToContext(EditorEvents.RequestLoad);
        DispatchToContext(EditorPopupEvents.PopupClose);

        dispatcher.AddListener(EditorPopupEvents.ShowLoadPopup, OnShowLoadPopup);
        dispatcher.AddListener(EditorEvents.ResponseLevelNames, OnLevelNames);
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(EditorPopupEvents.ShowLoadPopup, OnShowLoadPopup);
        dispatcher.RemoveListener(EditorEvents.ResponseLevelNames, OnLevelNames);
    }

    private void OnShowLoadPopup()
    {
        view.Show();
    }

    private void OnLevelNames(IEvent payload)
    {
        view.ShowLevelNames((string[])payload.data);
    }
}
