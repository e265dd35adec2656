/*
 * Wires the editor's left menu to the context. Each event the menu view dispatches locally is
 * forwarded to the context bus. Shortcut and placement-mode events from the context call back into
 * the view. Registration ends by requesting TestLevel, the level that LeftMenuView asks to save
 * when the application quits.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LeftMenuMediator : EventMediator<LeftMenuView>
{
    public override void OnRegister()
    {
        DispatchToContext(EditorEvents.ClearLevel);
        DispatchToContext(EditorEvents.ShowHelp);
        DispatchToContext(EditorEvents.ShowSavePopup);
        DispatchToContext(EditorEvents.ShowLoadPopup);
        DispatchToContext(EditorEvents.TestLevel);
        DispatchToContext(EditorEvents.FilterRoads);
        DispatchToContext(EditorEvents.CameraModeChanged);
        DispatchToContext(EditorEvents.RequestSave);
        DispatchToContext(EditorEvents.PlacementModeChanged);
        DispatchToContext(EditorEvents.RandomBeautify);
        DispatchToContext(EditorEvents.RandomCoins);
        DispatchToContext(EditorEvents.AnalyzeLevels);
        DispatchToContext(EditorEvents.AlignRoads);
        DispatchToContext(EditorEvents.ReorganizeRoads);
        DispatchToContext(EditorEvents.RequestSaveEditorSettings);
        DispatchToContext(EditorEvents.DetermineDifficulty);
        DispatchToContext(EditorEvents.ToggleHeatmap);

        dispatcher.AddListener(EditorEvents.LoadLevelShortcut, OnLoadLevelShortcut);
        dispatcher.AddListener(EditorEvents.SaveLevelShortcut, OnSaveLevelShortcut);
        dispatcher.AddListener(EditorEvents.SetPlacementMode, OnSetPlacementMode);
        dispatcher.AddListener(EditorEvents.ChangePlacementModeRequest, OnChangePlacementModeRequest);

        // Dispatched after the listeners are attached. LELevelDataManagerView resolves this name
        // to Assets/ExternalAssets/Levels/LevelTestLevel.xml.
        dispatcher.Dispatch(EditorEvents.RequestLoad, "TestLevel");
    }

    void OnSetPlacementMode(IEvent payload)
    {
        // The payload must be a PlacementMode, or the cast throws.
        view.SetPlacementMode((PlacementMode)payload.data);
    }

    void OnSaveLevelShortcut(IEvent payload)
    {
        view.SaveLevel();
    }

    void OnLoadLevelShortcut(IEvent payload)
    {
        view.LoadLevel();
    }

    void OnChangePlacementModeRequest(IEvent payload)
    {
        view.ChangePlacementMode();
    }
}
