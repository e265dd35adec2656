/*
 * The editor's load pop-up: a level name field with load and cancel buttons. Load clears the
 * level on screen, asks for the named level and closes the pop-up; cancel only closes it.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class LoadLevelPopupView : EventView
{
    public InputField levelNameField;

    public void Show()
    {
        levelNameField.text = LevelEditorSettings.LevelInfo;
    }

    public void Load()
    {
        dispatcher.Dispatch(EditorEvents.ClearLevel);
        dispatcher.Dispatch(EditorEvents.RequestLoad, levelNameField.text);
        dispatcher.Dispatch(EditorPopupEvents.PopupClose);
    }

    public void Cancel()
    {
        dispatcher.Dispatch(EditorPopupEvents.PopupClose);
    }
}
