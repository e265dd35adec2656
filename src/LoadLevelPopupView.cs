/*
 * The editor's load pop-up: the names of the levels in the editor's level folder, a level name field
 * with load and cancel buttons. Load clears the level on screen, asks for the named level and closes
 * the pop-up; cancel only closes it.
 */
using System.IO;
using System.Linq;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

public class LoadLevelPopupView : EventView
{
    public InputField levelNameField;
    public Text levelNamesText;

    public void Show()
    {
        levelNameField.text = LevelEditorSettings.LevelInfo;
        dispatcher.Dispatch(EditorEvents.RequestLevelNames);
    }

    public void ShowLevelNames(string[] levelFiles)
    {
        levelNamesText.text = string.Join(", ", (levelFiles ?? new string[0])
            .Select(file => Path.GetFileNameWithoutExtension(file).Substring("Level".Length)).OrderBy(name => name));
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
