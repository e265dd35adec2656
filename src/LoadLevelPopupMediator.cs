/*
 * Fills the load pop-up with the edited level's name when it opens and passes its clear, load and
 * close requests to the editor.
 */
using strange.extensions.mediation.impl;

public class LoadLevelPopupMediator : EventMediator<LoadLevelPopupView>
{
    public override void OnRegister()
    {
        DispatchToContext(EditorEvents.ClearLevel);
        DispatchToContext(EditorEvents.RequestLoad);
        DispatchToContext(EditorPopupEvents.PopupClose);

        dispatcher.AddListener(EditorPopupEvents.ShowLoadPopup, OnShowLoadPopup);
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(EditorPopupEvents.ShowLoadPopup, OnShowLoadPopup);
    }

    private void OnShowLoadPopup()
    {
        view.Show();
    }
}
