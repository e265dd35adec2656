/*
 * Provides the handlers for the editor's left menu buttons. Most handlers only dispatch an editor
 * event. Some first set LevelEditorSettings flags that later loads and test runs read. The view
 * also tracks camera and placement modes, updates their labels, and enables or disables the
 * category buttons found in Awake. When the application quits, it asks for the current level to be
 * saved as TestLevel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class LeftMenuView : EventView
{
    public Text cameraModeText;
    public Text placementModeText;
    public bool freeCamera = false;
    PlacementMode placementMode;

    GameObject categories;
    private void Awake()
    {
        // Returns null if no object has the Categories tag; SetCategoryButtonEnabledState would
        // then throw.
        categories = GameObject.FindGameObjectWithTag("Categories");
    }

    public void ClearLevel()
    {
        dispatcher.Dispatch(EditorEvents.ClearLevel);
    }

    public void ShowHelp()
    {
        dispatcher.Dispatch(EditorEvents.ShowHelp);
    }

    public void SaveLevel()
    {
        // The payload, false here and true in SaveLevelAsGZip, tells the save popup which of the
        // two save kinds was chosen.
        dispatcher.Dispatch(EditorEvents.ShowSavePopup, false);
    }

    public void SaveLevelAsGZip()
    {
        dispatcher.Dispatch(EditorEvents.ShowSavePopup, true);
    }

    public void LoadLevel()
    {
        // With this flag set, LoadLevelInternal dispatches LevelLoaded after the chosen level is
        // loaded.
        LevelEditorSettings.isSendFromEditor = true;
        dispatcher.Dispatch(EditorEvents.RequestSaveEditorSettings);
        dispatcher.Dispatch(EditorEvents.ShowLoadPopup);
    }

    public void DetermineDifficulties()
    {
        dispatcher.Dispatch(EditorEvents.DetermineDifficulty);
    }

    public void TestLevel()
    {
        // CreateTestCarCommand places no car while isCarSelected is false. Clearing
        // isSendFromEditor stops LevelLoaded from firing for the test scene's load.
        LevelEditorSettings.isCarSelected = false;
        LevelEditorSettings.isInfiniteTimeSelected = true;
        LevelEditorSettings.isSendFromEditor = false;
        dispatcher.Dispatch(EditorEvents.TestLevel);
    }

    public void OpenGenerator()
    {
        SceneManager.LoadScene("GeneratorScene");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void AlignRoads()
    {
        dispatcher.Dispatch(EditorEvents.AlignRoads);
    }

    public void ReorganizeRoads()
    {
        dispatcher.Dispatch(EditorEvents.ReorganizeRoads);
    }

    public void AnalyzeLevels()
    {
        LevelEditorSettings.isSendFromEditor = true;
        dispatcher.Dispatch(EditorEvents.AnalyzeLevels);
    }

    private void OnApplicationQuit()
    {
        // The mediator forwards RequestSave to the data manager, which writes LevelTestLevel.xml
        // with the pieces sorted from the start line.
        dispatcher.Dispatch(EditorEvents.RequestSave, "TestLevel");
    }

    public void FilterAllRoads()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.AllRoads);
    }

    public void FilterCableBridges()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.CableBridges);
    }

    public void FilterDynamicObjects()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.DynamicObjects);
    }

    public void FilterLargeBridges()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.LargeBridges);
    }

    public void FilterSpecialCurves()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.SpecialCurves);
    }

    public void FilterStraightRoads()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.StraightRoads);
    }

    public void FilterSpiralUpRoads()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.UpSpirals);
    }

    public void FilterSpiralDownRoads()
    {
        dispatcher.Dispatch(EditorEvents.FilterRoads, RoadCategories.DownSpirals);
    }

    public void ChangeCameraMode()
    {
        // The mode is toggled first, so both the label and the dispatched value reflect the new
        // mode.
        freeCamera = !freeCamera;

        if(freeCamera)
        {
            cameraModeText.text = "Free Camera";
        }
        else
        {
            cameraModeText.text = "Follower Camera";
        }

        dispatcher.Dispatch(EditorEvents.CameraModeChanged, freeCamera);
    }

    internal void SetPlacementMode(PlacementMode mode)
    {
        placementMode = mode;
        _changePlacementModeInternal();
    }

    public void ChangePlacementMode()
    {
        placementMode = placementMode + 1;
        // Steps to the next mode and wraps around. For example, if Size is 3, mode 2 becomes 3 and
        // then 3 % 3 = 0.
        placementMode = (PlacementMode)((int)placementMode % (int)PlacementMode.Size);
        _changePlacementModeInternal();
    }

    void _changePlacementModeInternal()
    {
        switch (placementMode)
        {
            case PlacementMode.SequentialMode:
                SetCategoryButtonEnabledState(true);
                placementModeText.text = "Sequential Mode";
                break;
            case PlacementMode.FreePlacementMode:
                SetCategoryButtonEnabledState(true);
                placementModeText.text = "Free Placement";
                break;
            case PlacementMode.DecorationMode:
                SetCategoryButtonEnabledState(false);
                placementModeText.text = "Decorator Mode";
                break;
            // Other values leave the label unchanged, but PlacementModeChanged is still dispatched
            // below.
            default:
                break;
        }

        dispatcher.Dispatch(EditorEvents.PlacementModeChanged, placementMode);
    }

    void SetCategoryButtonEnabledState(bool IsEnabled)
    {
        // GetComponentsInChildren without arguments skips inactive objects, so buttons under
        // inactive objects keep their state.
        var buttons = categories.GetComponentsInChildren<Button>();
        foreach (var item in buttons)
        {
            item.interactable = IsEnabled;
        }
    }

    public void RandomBeautify()
    {
        dispatcher.Dispatch(EditorEvents.RandomBeautify);
    }

    public void ToggleHeatMap()
    {
        dispatcher.Dispatch(EditorEvents.ToggleHeatmap);
    }

    public void RandomCoins()
    {
        dispatcher.Dispatch(EditorEvents.RandomCoins);
    }
}
