/*
 * Connects an editor input view to the event bus. On registration it passes a set of editor and
 * camera event keys to DispatchToContext and subscribes handlers on the mediator's dispatcher,
 * each turning an incoming event into one call on the view. Most handlers cast the payload's data
 * to the type the view method takes, so each sender must supply a value of exactly that type. The
 * enable and disable input requests set the view's input flag directly instead of calling a view
 * method.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class InputMediator : EventMediator<InputView>
{
	public InputMediator ()
	{
	}

    /// <summary>
    /// Runs when the mediator is registered, which is why the view can be used here and in every
    /// handler below.
    /// </summary>
    public override void OnRegister()
    {
        DispatchToContext(EditorEvents.PieceCreated);
        DispatchToContext(EditorEvents.PieceChanged);
        DispatchToContext(EditorEvents.RequestSave);
        DispatchToContext(EditorEvents.RequestLoad);
        DispatchToContext(EditorEvents.TestLevel);
        DispatchToContext(EditorEvents.SetPlacementMode);
        DispatchToContext(EditorEvents.ChangePlacementModeRequest);
        DispatchToContext(EditorEvents.SaveForUndo);
        DispatchToContext(EditorEvents.Undo);
        DispatchToContext(EditorEvents.Redo);
        DispatchToContext(EditorEvents.IsCameraInputDisabled);
        DispatchToContext(EditorEvents.LoadLevelShortcut);
        DispatchToContext(EditorEvents.SaveLevelShortcut);
        DispatchToContext(Assets.Scripts.View.Garage.CameraEvent.FocusToTarget);
        DispatchToContext(Assets.Scripts.View.Garage.CameraEvent.CameraTypeChanged);

        dispatcher.AddListener(EditorEvents.LevelLoaded, OnLevelLoaded);
        dispatcher.AddListener(EditorEvents.RequestSaveEditorSettings, OnSaveEditorSettingsRequest);
        dispatcher.AddListener(EditorEvents.ClearLevel, OnClearLevel);
        dispatcher.AddListener(EditorEvents.CreatePieceRequest, OnRequestCreatePiece);
        dispatcher.AddListener(EditorEvents.FilterRoads, OnFilterRoads);
        dispatcher.AddListener(EditorEvents.AlignRoads, OnAlignRoads);
        dispatcher.AddListener(EditorEvents.ReorganizeRoads, OnReorganizeRoads);
        dispatcher.AddListener(EditorEvents.RandomBeautify, OnRandomBeautify);
        dispatcher.AddListener(EditorEvents.RandomCoins, OnGenerateRandomCoins);
        dispatcher.AddListener(EditorEvents.UpdateCoinCountText, OnUpdateCoinCountText);
        dispatcher.AddListener(EditorEvents.ToggleHeatmap, OnToggleHeatmap);
        
        // These two lambdas are the only listeners that change view state without a view method;
        // they flip the inputDisabled flag so the view can ignore input while it is set.
        dispatcher.AddListener(EditorEvents.EnableInputRequest, () => view.inputDisabled = false);
        dispatcher.AddListener(EditorEvents.DisableInputRequest, ()=> view.inputDisabled = true);

        dispatcher.AddListener(GeneratorEvents.RequestStartPiece, OnRequestCreateStart);
        dispatcher.AddListener(GeneratorEvents.RequestFinishPiece, OnRequestCreateEnd);
        dispatcher.AddListener(GeneratorEvents.RequestCreatePiece, OnRequestCreateGeneratorPiece);
        dispatcher.AddListener(GeneratorEvents.BuildBridge, BuildBridge);
        dispatcher.AddListener(GeneratorEvents.BuildRopeBridge, BuildRopeBridge);

        dispatcher.AddListener(EditorEvents.PlacementModeChanged, OnPlacementModeChanged);
    }

    void OnToggleHeatmap(IEvent payload)
    {
        view.OnToggleHeatmap();
    }

    void OnUpdateCoinCountText(IEvent payload)
    {
        // Unboxing with (int) needs the data to be a boxed int; a boxed long, a float or null
        // throws here instead of converting.
        view.UpdateCoinCountText((int)payload.data);
    }

    void OnReorganizeRoads(IEvent payload)
    {
        view.ReorganizeRoadPieces();
    }

    void OnAlignRoads(IEvent payload)
    {
        view.AlignRoads();
    }

    void OnSaveEditorSettingsRequest(IEvent payload)
    {
        view.SaveEditorSettings();
    }

    void OnLevelLoaded(IEvent payload)
    {
        // This is the only handler that checks the view and its text field first, so a level load
        // still clears heatmap data when no info text is assigned, and it does nothing when the
        // view is null.
        if (view != null)
        {
            if (view.levelInfoText != null)
            {
                view.levelInfoText.text = $"Level : {LevelEditorSettings.LevelInfo}";
            }

            view.RemoveHeatmapData();
        }
    }

    void OnGenerateRandomCoins(IEvent payload)
    {
        view.GenerateRandomCoins();
    }

    void OnRandomBeautify(IEvent payload)
    {
        view.RandomBeautify();
    }

    void OnPlacementModeChanged(IEvent payload)
    {
        // Unboxing to the enum works when the data was boxed as PlacementMode; null throws, so
        // senders must always supply a mode.
        view.ChangePlacementMode((PlacementMode) payload.data);
    }

    void BuildRopeBridge(IEvent payload)
    {
        // The int is passed to the view unchanged, so any range check on it is up to the view.
        view.BuildRopeBridge((int) payload.data);
    }
    void BuildBridge(IEvent payload)
    {
        view.BuildBridge((int) payload.data);
    }
    void OnRequestCreateGeneratorPiece(IEvent payload)
    {
        // A boxed GeneratorPieceTypes value is unboxed here, and null throws.
        view.InstantiateGeneratorRoad((GeneratorPieceTypes)payload.data);
    }
    void OnRequestCreateEnd(IEvent payload)
    {
        view.InstantiateEndLine();
    }

    void OnRequestCreateStart(IEvent payload)
    {
        view.InstantiteStartLine();
    }

    void OnFilterRoads(IEvent payload)
    {
        view.OnFilterRoads((RoadCategories) payload.data);
    }

    void OnRequestCreatePiece(IEvent payload)
    {
        // This is a reference cast, so null reaches CreatePiece as null, while data of any other
        // type throws InvalidCastException.
        view.CreatePiece((GameObject)payload.data);
    }

    void OnClearLevel(IEvent payload)
    {
        view.ClearLevel();
    }
}
