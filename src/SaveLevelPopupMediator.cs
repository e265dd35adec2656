/*
 * Fills the save pop-up with the edited level's name when it opens and passes its save and close
 * requests to the editor.
 */
using strange.extensions.mediation.impl;

public class SaveLevelPopupMediator : EventMediator<SaveLevelPopupView>
{
    public override void OnRegister()
    {
        DispatchToContext(EditorEvents.RequestSave);
        DispatchToContext(EditorEvents.RequestSaveAsGZip);
        DispatchToContext(EditorPopupEvents.PopupClose);

        dispatcher.AddListener(EditorPopupEvents.ShowSavePopup, OnShowSavePopup);
    }

    public override void OnRemove()
    {
        dispatcher.RemoveListener(EditorPopupEvents.ShowSavePopup, OnShowSavePopup);
    }

    private void OnShowSavePopup()
    {
        view.Show();
    }
}
