/*
 * The editor's save pop-up: a level name field with save and cancel buttons. Save asks for the
 * level to be written under that name, as XML or, when SaveAsGZip is set, as a GZip file, and
 * closes the pop-up; cancel only closes it.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class SaveLevelPopupView : EventView
{
    public InputField levelNameField;
    public bool SaveAsGZip;

    public void Show()
    {
        levelNameField.text = LevelEditorSettings.LevelInfo;
    }

    public void Save()
    {
        if (SaveAsGZip)
        {
            dispatcher.Dispatch(EditorEvents.RequestSaveAsGZip, levelNameField.text);
        }
        else
        {
            dispatcher.Dispatch(EditorEvents.RequestSave, levelNameField.text);
        }

        dispatcher.Dispatch(EditorPopupEvents.PopupClose);
    }

    public void Cancel()
    {
        dispatcher.Dispatch(EditorPopupEvents.PopupClose);
    }
}
