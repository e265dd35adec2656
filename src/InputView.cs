/*
 * Runs a keyboard-and-mouse road-track level editor in Unity, checking input every frame. Update
 * stops when inputDisabled is set, runs the shortcuts shared by all modes, then the handlers for
 * the current PlacementMode. A new piece snaps to the child named Tip of the first selected road,
 * is registered in objects, gets its previousPiece link and becomes the only selection, so
 * repeated placements grow a chain. selectedRoads and selectedCoins hold the selection, and a
 * temporary SelectedItemComponent recolours what they hold. Other editor parts are reached through
 * dispatched EditorEvents and CameraEvents, and a heatmap reads recorded fail positions from a
 * JSON file.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Assets.Scripts.View.Garage;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputView : EventView
{
    /// <summary>
    /// When true, Update returns at once, so that frame handles no shortcut, click or placement.
    /// </summary>
    public bool inputDisabled;

    /// <summary>
    /// Parent that placed roads, fences, start lines and end lines are moved under once they are
    /// positioned.
    /// </summary>
    [Header("Level Root")]
    public GameObject levelContainer;

    /// <summary>
    /// Prefabs used for sequential placement and scenery: the arrow-key pieces, start and end
    /// lines, the mountains used by RandomBeautify and the coin put on selected roads.
    /// </summary>
    [Header("Extra Roads")]
    public GameObject upperRoad;
    public GameObject lowerRoad;
    public GameObject leftRoad;
    public GameObject rightRoad;
    public GameObject startLine;
    public GameObject endLine;
    public GameObject mediumMountain;
    public GameObject smallMountain;
    public GameObject coinModel;

    [Header("UI Elements")]
    public Text levelInfoText;
    public Text informationAngleText;
    public Text gridSnapText;
    public Text CoinCountText;

    /// <summary>
    /// filteredItems is set to one of the category lists below rather than to a copy, and
    /// roadVariant indexes into it; Start rebuilds allRoads from the road categories.
    /// </summary>
    [Header("Road Pieces")]
    public List<GameObject> filteredItems;
    public List<GameObject> allRoads;
    public List<GameObject> straightRoads;
    public List<GameObject> largeBridge;
    public List<GameObject> cableBridge;
    public List<GameObject> dynamicObjects;
    public List<GameObject> specialCurves;
    public List<GameObject> upSpirals;
    public List<GameObject> downSpirals;
    public List<GameObject> decorations;

    [Header("Placement Mode")]
    public PlacementMode placementMode;

    /// <summary>
    /// Heatmap markers: HeatmapTime for rows whose remaining time ran out, HeatmapFail for the
    /// rest.
    /// </summary>
    [Header("Special Objects")]
    public GameObject HeatmapFail;
    public GameObject HeatmapTime;

    private GameObject gizmo;
    private Vector3 gizmoPos;
    /// <summary>
    /// Last category chosen through FilterRoads; it is stored with the editor settings.
    /// </summary>
    private RoadCategories roadCategory;
    private Button[] categoryButtons;
    /// <summary>
    /// Piece whose Tip the next placement attaches to. InstantiateNewObject sets it to the first
    /// selected road unless noNeedTip is set, and AddEditorComponents records it as the new piece's
    /// previousPiece.
    /// </summary>
    private GameObject lastPiece;
    private int coinCount;
    private int roadPieceIterator;
    /// <summary>
    /// Index into filteredItems; LoopVariant keeps it in range.
    /// </summary>
    private int roadVariant;
    /// <summary>
    /// When true, SelectItem adds to the current selection instead of replacing it; refreshed from
    /// Shift each frame and overwritten by MouseSelection on each click.
    /// </summary>
    private bool allowMultipleItemSelect;
    private LevelEditorCameraType cameraType;
    /// <summary>
    /// True from the Ctrl+Shift press to the release of a box selection; OnGUI draws the box only
    /// while it is set.
    /// </summary>
    private bool isMouseSelectionActive;
    private Vector3 mouseSelectionStart;
    private static Texture2D _whiteTexture;
    /// <summary>
    /// Time.fixedTime of the last held-key move; FreePlacementModeUpdate uses it to throttle
    /// movement.
    /// </summary>
    private float lastTime;
    /// <summary>
    /// Ramp angle of the last transform passed to UpdateInformationText; SequentialModeUpdate
    /// allows sideways turns only when it is near zero.
    /// </summary>
    private float angle;
    private bool HeatmapActive;
    /// <summary>
    /// One step for both moves, in world units, and rotations, in degrees; Alt with keypad plus or
    /// minus changes it.
    /// </summary>
    private float gridSnap = 0.01f;
    /// <summary>
    /// Pieces, coins, fences, decorations and mountains placed through this view. Destroyed entries
    /// can stay and compare equal to null, which several loops over it check for.
    /// </summary>
    private List<GameObject> objects = new List<GameObject>();
    private List<GameObject> selectedRoads = new List<GameObject>();
    private List<GameObject> selectedCoins = new List<GameObject>();
    /// <summary>
    /// Fill and outline colours of the box-selection rectangle.
    /// </summary>
    private Color selectionColor = new Color(0f, 0.8f, 0f, 0.25f);
    private Color selectionBorderColor = new Color(0f, 0.8f, 0f);

    [Inject]
    public LevelInfoModel levelInfoModel { get; set; }

    [Inject]
    public GeneratorParametersModel generatorParameters { get; set; }

    /// <summary>
    /// Made on first use and kept in a static, so all instances share one 1×1 white texture that
    /// DrawScreenRect tints through GUI.color.
    /// </summary>
    public static Texture2D WhiteTexture
    {
        get
        {
            if (_whiteTexture == null)
            {
                _whiteTexture = new Texture2D(1, 1);
                _whiteTexture.SetPixel(0, 0, Color.white);
                _whiteTexture.Apply();
            }
            return _whiteTexture;
        }
    }

    /// <summary>
    /// Caches the category buttons once. The scene needs an object tagged Categories:
    /// FindGameObjectWithTag returns null otherwise and the chained call throws.
    /// </summary>
    protected override void Awake()
    {
        categoryButtons = GameObject.FindGameObjectWithTag("Categories").GetComponentsInChildren<Button>();
    }

    /// <summary>
    /// Switches category, resets the variant to the first entry and announces that piece. The
    /// chosen list must not be empty, because filteredItems[0] is read.
    /// </summary>
    public void OnFilterRoads(RoadCategories data)
    {
        FilterRoads(data);
        roadVariant = 0;
        dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[0]);
    }

    /// <summary>
    /// Clears both selections before switching to decorations, so no road stays highlighted while
    /// decorations are placed.
    /// </summary>
    public void OnFilterDecorations()
    {
        ClearSelectedCoins();
        ClearSelectedItems();
        FilterRoads(RoadCategories.Decorations);
        roadVariant = 0;
        dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[0]);
    }

    /// <summary>
    /// Points filteredItems at the list for category and highlights the button with the same name.
    /// A value not listed updates roadCategory but leaves filteredItems and the buttons as they
    /// were.
    /// </summary>
    public void FilterRoads(RoadCategories category)
    {
        roadCategory = category;
        switch (roadCategory)
        {
            case RoadCategories.AllRoads:
                filteredItems = allRoads;
                SelectCategory("AllRoads");
                break;
            case RoadCategories.StraightRoads:
                filteredItems = straightRoads;
                SelectCategory("StraightRoads");
                break;
            case RoadCategories.LargeBridges:
                filteredItems = largeBridge;
                SelectCategory("LargeBridges");
                break;
            case RoadCategories.CableBridges:
                filteredItems = cableBridge;
                SelectCategory("CableBridges");
                break;
            case RoadCategories.DynamicObjects:
                filteredItems = dynamicObjects;
                SelectCategory("DynamicObjects");
                break;
            case RoadCategories.SpecialCurves:
                filteredItems = specialCurves;
                SelectCategory("SpecialCurves");
                break;
            case RoadCategories.UpSpirals:
                filteredItems = upSpirals;
                SelectCategory("UpSpirals");
                break;
            case RoadCategories.DownSpirals:
                filteredItems = downSpirals;
                SelectCategory("DownSpirals");
                break;
            case RoadCategories.Decorations:
                filteredItems = decorations;
                SelectCategory("Decorations");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Wraps the variant into range. With five items, -1 first becomes 4 and stays 4, and 5 becomes
    /// 5 % 5 = 0; values 0 to 4 pass unchanged. filteredItems must not be empty, since % by zero
    /// throws.
    /// </summary>
    private void LoopVariant(ref int roadVariant)
    {
        if (roadVariant < 0)
        {
            roadVariant = filteredItems.Count - 1;
        }
        roadVariant = roadVariant % filteredItems.Count;
    }

    /// <summary>
    /// Builds allRoads from every road category except decorations, sized in advance, and replaces
    /// any list set in the Inspector. LoadEditorSettings runs afterwards so a saved category can
    /// replace this default filter.
    /// </summary>
    protected override void Start()
    {
        allRoads = new List<GameObject>(straightRoads.Count + specialCurves.Count + largeBridge.Count + cableBridge.Count + dynamicObjects.Count + upSpirals.Count + downSpirals.Count);
        allRoads.AddRange(straightRoads);
        allRoads.AddRange(specialCurves);
        allRoads.AddRange(largeBridge);
        allRoads.AddRange(cableBridge);
        allRoads.AddRange(dynamicObjects);
        allRoads.AddRange(upSpirals);
        allRoads.AddRange(downSpirals);
        filteredItems = allRoads;
        LoadEditorSettings();
    }

    /// <summary>
    /// Chains the pieces in list order by setting nextPiece and previousPiece on neighbouring
    /// ItemOriginComponents, and skips entries not tagged Road. Example: Road pieces A, B, C give
    /// A→B→C, while A's previousPiece and C's nextPiece are left unchanged.
    /// </summary>
    private void LinkRoads(List<GameObject> roads)
    {
        GameObject previous = null;
        foreach (GameObject road in roads)
        {
            if (!road.CompareTag("Road"))
            {
                continue;
            }
            if (previous == null)
            {
                previous = road;
                continue;
            }
            ItemOriginComponent previousOrigin = previous.GetComponent<ItemOriginComponent>();
            ItemOriginComponent currentOrigin = road.GetComponent<ItemOriginComponent>();
            previousOrigin.nextPiece = currentOrigin.gameObject;
            currentOrigin.previousPiece = previous;
            previousOrigin.isReorganized = true;
            currentOrigin.isReorganized = true;
            previous = road;
        }
    }

    /// <summary>
    /// Returns the piece closest to Origin whose isSorted flag is still false, or null when every
    /// entry is null or sorted. Each non-null entry needs an ItemOriginComponent.
    /// </summary>
    private GameObject FindNearest(List<GameObject> RoadPieces, Transform Origin)
    {
        GameObject nearest = null;
        float nearestDistance = float.MaxValue;
        foreach (GameObject piece in RoadPieces)
        {
            if (piece == null)
            {
                continue;
            }
            ItemOriginComponent origin = piece.GetComponent<ItemOriginComponent>();
            if (origin.isSorted)
            {
                continue;
            }
            float distance = Vector3.Distance(Origin.transform.position, piece.transform.position);
            if (distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = piece;
            }
        }
        return nearest;
    }

    /// <summary>
    /// Greedy nearest-neighbour walk: Current is marked sorted and appended, then the nearest
    /// unsorted piece is visited recursively. The loop runs once for each entry of objects,
    /// whatever list is being sorted. After the first recursive descent has reached every piece,
    /// later passes find null, so recursion depth grows with the number of pieces.
    /// </summary>
    private void Iterate(List<GameObject> OriginalRoadPieces, List<GameObject> PiecesSortedByDistance, GameObject Current)
    {
        ItemOriginComponent origin = Current.GetComponent<ItemOriginComponent>();
        origin.isSorted = true;
        PiecesSortedByDistance.Add(Current);
        foreach (GameObject item in objects)
        {
            GameObject nearest = FindNearest(OriginalRoadPieces, Current.transform);
            if (nearest != null)
            {
                Iterate(OriginalRoadPieces, PiecesSortedByDistance, nearest);
            }
        }
    }

    /// <summary>
    /// Orders SelectedRoads by proximity starting from Origin, then writes the resulting chain
    /// links. Origin is appended first even when it is not in SelectedRoads.
    /// </summary>
    private List<GameObject> ReorganizeSelectedRoads(List<GameObject> SelectedRoads, GameObject Origin)
    {
        List<GameObject> sorted = new List<GameObject>();
        Iterate(SelectedRoads, sorted, Origin);
        LinkRoads(sorted);
        return sorted;
    }

    /// <summary>
    /// Relinks every registered piece into one chain starting at the instance named
    /// StartLine(Clone). An undo snapshot is requested before any link changes, and flags are
    /// cleared so that FindNearest does not skip pieces marked by an earlier run.
    /// </summary>
    internal void ReorganizeRoadPieces()
    {
        dispatcher.Dispatch(EditorEvents.SaveForUndo);
        ClearIOCFlagsFromAllRoadPieces();
        GameObject start = GameObject.Find("StartLine(Clone)");
        ReorganizeSelectedRoads(objects, start);
    }

    /// <summary>
    /// Resets isSorted and isReorganized on every registered piece that has an ItemOriginComponent.
    /// </summary>
    private void ClearIOCFlagsFromAllRoadPieces()
    {
        for (int i = 0; objects != null && i < objects.Count; i++)
        {
            if (objects[i] != null)
            {
                ItemOriginComponent origin = objects[i].GetComponent<ItemOriginComponent>();
                if (origin != null)
                {
                    origin.isSorted = false;
                    origin.isReorganized = false;
                }
            }
        }
    }

    /// <summary>
    /// Needs at least two selected roads. It orders them by proximity from the first one selected,
    /// then moves each piece onto the Tip of the one before it, closing gaps along the chain. Only
    /// positions change; rotations stay as they were.
    /// </summary>
    internal void AlignRoads()
    {
        if (selectedRoads.Count < 2)
        {
            return;
        }
        dispatcher.Dispatch(EditorEvents.SaveForUndo);
        ClearIOCFlagsFromAllRoadPieces();
        GameObject first = selectedRoads[0];
        List<GameObject> sorted = ReorganizeSelectedRoads(selectedRoads, first);
        for (int i = 1; sorted != null && i < sorted.Count; i++)
        {
            GameObject previous = sorted[i - 1];
            GameObject current = sorted[i];
            current.transform.position = previous.transform.Find("Tip").transform.position;
        }
    }

    /// <summary>
    /// Shortcuts shared by all modes run before the mode switch, so Escape, undo and saving work in
    /// every mode. Decoration mode skips the road placement and selection checks.
    /// </summary>
    private void Update()
    {
        if (inputDisabled)
        {
            return;
        }
        CheckPlacementModeChanges();
        CheckUndoRedo();
        CheckExtras();
        switch (placementMode)
        {
            case PlacementMode.SequentialMode:
                CheckMouseClicks();
                CheckCategoryChanges();
                CheckRoadPieceAndGridSnapChanges();
                CheckInstantiation();
                CheckMultipleSelect();
                SequentialModeUpdate();
                break;
            case PlacementMode.FreePlacementMode:
                CheckMouseClicks();
                CheckCategoryChanges();
                CheckRoadPieceAndGridSnapChanges();
                CheckInstantiation();
                CheckMultipleSelect();
                FreePlacementModeUpdate();
                break;
            case PlacementMode.DecorationMode:
                CheckDecorationChanges();
                DecorationModeUpdate();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// M only dispatches a request; the placementMode field changes in ChangePlacementMode.
    /// </summary>
    private void CheckPlacementModeChanges()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            dispatcher.Dispatch(EditorEvents.ChangePlacementModeRequest);
        }
    }

    /// <summary>
    /// Ctrl+Z undoes and Ctrl+Y redoes. Either Control key counts, but Command does not.
    /// </summary>
    private void CheckUndoRedo()
    {
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.Z))
            {
                dispatcher.Dispatch(EditorEvents.Undo);
            }
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
        {
            if (Input.GetKeyDown(KeyCode.Y))
            {
                dispatcher.Dispatch(EditorEvents.Redo);
            }
        }
    }

    /// <summary>
    /// Ctrl or Command with Shift and the left button drags a box selection; camera input is
    /// disabled during the drag and enabled again on release. The plain left-button branch below
    /// runs in the same frame, so the press also ray-picks, adding to the selection when Ctrl or
    /// Command is held.
    /// </summary>
    private void CheckMouseClicks()
    {
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    isMouseSelectionActive = true;
                    dispatcher.Dispatch(EditorEvents.IsCameraInputDisabled, true);
                    mouseSelectionStart = Input.mousePosition;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    CheckForMouseSelection();
                    ClearMouseSelection();
                }
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
            {
                MouseSelection(true);
            }
            else
            {
                MouseSelection(false);
            }
        }
        // A right click with Ctrl or Command takes the road under the cursor out of the selection
        // and restores its materials. Hits tagged Decoration or BuyukDekor are ignored here.
        if (Input.GetMouseButtonDown(1))
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
            {
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        GameObject hitObject = hit.transform.gameObject;
                        if (hitObject.CompareTag("Decoration") || hitObject.CompareTag("BuyukDekor"))
                        {
                            return;
                        }
                        RoadItemSelectingComponent roadSelector = hitObject.GetComponentInParent<RoadItemSelectingComponent>();
                        if (roadSelector != null)
                        {
                            GameObject road = roadSelector.gameObject;
                            SelectedItemComponent selected = road.GetComponent<SelectedItemComponent>();
                            if (selected != null)
                            {
                                selected.ResetRenderers();
                                Destroy(selected);
                            }
                            selectedRoads.Remove(road);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Input.mousePosition counts y from the bottom while GUI counts from the top, so both y values
    /// are flipped before min and max are taken. Example with Screen.height 1080: corners at y 100
    /// and 400 become 980 and 680, giving a rect from y 680 to 980.
    /// </summary>
    private Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2)
    {
        screenPosition1.y = Screen.height - screenPosition1.y;
        screenPosition2.y = Screen.height - screenPosition2.y;
        Vector3 topLeft = Vector3.Min(screenPosition1, screenPosition2);
        Vector3 bottomRight = Vector3.Max(screenPosition1, screenPosition2);
        return Rect.MinMaxRect(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
    }

    private void DrawScreenRect(Rect rect, Color color)
    {
        GUI.color = color;
        GUI.DrawTexture(rect, WhiteTexture);
        GUI.color = Color.white;
    }

    /// <summary>
    /// Draws four strips of the given thickness inside rect, along its top, left, right and bottom
    /// edges.
    /// </summary>
    private void DrawScreenRectBorder(Rect rect, float thickness, Color color)
    {
        DrawScreenRect(new Rect(rect.xMin, rect.yMin, rect.width, thickness), color);
        DrawScreenRect(new Rect(rect.xMin, rect.yMin, thickness, rect.height), color);
        DrawScreenRect(new Rect(rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
        DrawScreenRect(new Rect(rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
    }

    /// <summary>
    /// Corners are turned into viewport coordinates from 0 to 1. z spans the near to far clip
    /// planes, and WorldToViewportPoint gives z as distance in front of the camera, so points
    /// outside that depth, including those behind the camera, fall outside the bounds. Camera.main
    /// does the conversion; only the clip planes come from camera.
    /// </summary>
    private Bounds GetViewportBounds(Camera camera, Vector3 screenPosition1, Vector3 screenPosition2)
    {
        Vector3 viewport1 = Camera.main.ScreenToViewportPoint(screenPosition1);
        Vector3 viewport2 = Camera.main.ScreenToViewportPoint(screenPosition2);
        Vector3 min = Vector3.Min(viewport1, viewport2);
        Vector3 max = Vector3.Max(viewport1, viewport2);
        min.z = camera.nearClipPlane;
        max.z = camera.farClipPlane;
        Bounds bounds = new Bounds();
        bounds.SetMinMax(min, max);
        return bounds;
    }

    /// <summary>
    /// Tests each registered object's pivot position, not its extent, against the dragged box, and
    /// selects every object inside it.
    /// </summary>
    private void CheckForMouseSelection()
    {
        foreach (GameObject item in objects)
        {
            if (item != null && IsWithinSelectionBounds(item))
            {
                SelectItem(item.transform);
            }
        }
    }

    /// <summary>
    /// Returns false when no drag is active. Otherwise the box runs from the press point to the
    /// current mouse position.
    /// </summary>
    private bool IsWithinSelectionBounds(GameObject gameObject)
    {
        if (!isMouseSelectionActive)
        {
            return false;
        }
        Camera camera = Camera.main;
        return GetViewportBounds(camera, mouseSelectionStart, Input.mousePosition).Contains(camera.WorldToViewportPoint(gameObject.transform.position));
    }

    private void ClearMouseSelection()
    {
        isMouseSelectionActive = false;
        dispatcher.Dispatch(EditorEvents.IsCameraInputDisabled, false);
    }

    /// <summary>
    /// While a drag is active, IMGUI draws the translucent fill and a 2-pixel border on each GUI
    /// event.
    /// </summary>
    private void OnGUI()
    {
        if (isMouseSelectionActive)
        {
            Rect rect = GetScreenRect(mouseSelectionStart, Input.mousePosition);
            DrawScreenRect(rect, selectionColor);
            DrawScreenRectBorder(rect, 2f, selectionBorderColor);
        }
    }

    /// <summary>
    /// On a left-button press, tries to pick or move the gizmo.
    /// </summary>
    private void CheckGizmoSelection()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GizmoSelection();
        }
    }

    /// <summary>
    /// Alt with keypad plus or minus changes gridSnap by 0.01, or by 1 with Shift. Without Alt the
    /// keys step roadVariant, and with Ctrl or Command they also replace the selected piece.
    /// Replacement works because DeleteSelected reselects the previous piece, so the new variant is
    /// built on its Tip. With no previous piece the selection ends empty and InstantiateNewObject
    /// places nothing.
    /// </summary>
    private void CheckRoadPieceAndGridSnapChanges()
    {
        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                gridSnap++;
            }
            else
            {
                gridSnap += 0.01f;
            }
            gridSnapText.text = "Grid Snap : " + gridSnap.ToString();
        }
        else if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            roadVariant++;
            LoopVariant(ref roadVariant);
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
            {
                DeleteSelected();
                InstantiateNewObject(filteredItems[roadVariant], false);
            }
            dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[roadVariant]);
        }

        if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            // Minus at zero only clamps and returns, skipping the label update; any other
            // overshoot is clamped below. Example: 0.005 minus 0.01 gives -0.005, which is stored
            // as 0.
            if (gridSnap <= 0f)
            {
                gridSnap = 0f;
                return;
            }
            if (Input.GetKey(KeyCode.LeftShift))
            {
                gridSnap--;
            }
            else
            {
                gridSnap -= 0.01f;
            }
            if (gridSnap < 0f)
            {
                gridSnap = 0f;
            }
            gridSnapText.text = "Grid Snap : " + gridSnap.ToString();
        }
        else if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            roadVariant--;
            LoopVariant(ref roadVariant);
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
            {
                DeleteSelected();
                InstantiateNewObject(filteredItems[roadVariant], false);
            }
            dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[roadVariant]);
        }
    }

    /// <summary>
    /// Space adds the current variant after the first selected road, and Ctrl or Command with Space
    /// adds it behind. Home places a start line without needing a selection; End places an end
    /// line, which does need one. Backspace and Delete remove the selection.
    /// </summary>
    private void CheckInstantiation()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
            {
                InstantiateNewObjectBackwards(filteredItems[roadVariant], false);
            }
            else
            {
                InstantiateNewObject(filteredItems[roadVariant], false);
            }
        }
        if (Input.GetKeyDown(KeyCode.Home))
        {
            InstantiateNewObject(startLine, true);
        }
        if (Input.GetKeyDown(KeyCode.End))
        {
            InstantiateNewObject(endLine, false);
        }
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            DeleteSelected();
        }
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            DeleteSelected();
        }
    }

    /// <summary>
    /// Keys 1 to 8 on either row pick a category. GetKey is true on every frame the key is held, so
    /// the filter, the reset to variant 0 and the PieceChanged event repeat until the key is
    /// released.
    /// </summary>
    private void CheckCategoryChanges()
    {
        if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad1))
        {
            OnFilterRoads(RoadCategories.AllRoads);
        }
        if (Input.GetKey(KeyCode.Alpha2) || Input.GetKey(KeyCode.Keypad2))
        {
            OnFilterRoads(RoadCategories.StraightRoads);
        }
        if (Input.GetKey(KeyCode.Alpha3) || Input.GetKey(KeyCode.Keypad3))
        {
            OnFilterRoads(RoadCategories.SpecialCurves);
        }
        if (Input.GetKey(KeyCode.Alpha4) || Input.GetKey(KeyCode.Keypad4))
        {
            OnFilterRoads(RoadCategories.LargeBridges);
        }
        if (Input.GetKey(KeyCode.Alpha5) || Input.GetKey(KeyCode.Keypad5))
        {
            OnFilterRoads(RoadCategories.CableBridges);
        }
        if (Input.GetKey(KeyCode.Alpha6) || Input.GetKey(KeyCode.Keypad6))
        {
            OnFilterRoads(RoadCategories.DynamicObjects);
        }
        if (Input.GetKey(KeyCode.Alpha7) || Input.GetKey(KeyCode.Keypad7))
        {
            OnFilterRoads(RoadCategories.UpSpirals);
        }
        if (Input.GetKey(KeyCode.Alpha8) || Input.GetKey(KeyCode.Keypad8))
        {
            OnFilterRoads(RoadCategories.DownSpirals);
        }
    }

    /// <summary>
    /// In decoration mode, keypad plus and minus cycle through variants without placing anything.
    /// </summary>
    private void CheckDecorationChanges()
    {
        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            roadVariant++;
            LoopVariant(ref roadVariant);
            dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[roadVariant]);
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            roadVariant--;
            LoopVariant(ref roadVariant);
            dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[roadVariant]);
        }
    }

    /// <summary>
    /// Escape ends any drag and clears both selections. Shift+Enter starts a test with a car
    /// selected and infinite time off. Ctrl/Command+S and L use GetKey, so their events repeat on
    /// each frame the keys are held. T toggles the heatmap, C adds a coin to each selected road,
    /// and H, J and K add fences on the left, both or right side.
    /// </summary>
    private void CheckExtras()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            isMouseSelectionActive = false;
            dispatcher.Dispatch(EditorEvents.IsCameraInputDisabled, false);
            ClearSelectedItems();
            ClearSelectedCoins();
        }
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                LevelEditorSettings.isInfiniteTimeSelected = false;
                LevelEditorSettings.isCarSelected = true;
                dispatcher.Dispatch(EditorEvents.TestLevel);
            }
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
        {
            if (Input.GetKey(KeyCode.S))
            {
                dispatcher.Dispatch(EditorEvents.SaveLevelShortcut);
            }
        }
        if (Input.GetKey(KeyCode.L))
        {
            dispatcher.Dispatch(EditorEvents.LoadLevelShortcut);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            OnToggleHeatmap();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            InstantiateNewCoin();
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            PlaceFenceToSide(true);
        }
        if (Input.GetKeyDown(KeyCode.J))
        {
            PlaceFencesBothSides();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            PlaceFenceToSide(false);
        }
    }

    /// <summary>
    /// Shift held this frame lets SelectItem add instead of replace; MouseSelection overwrites the
    /// flag on each click.
    /// </summary>
    private void CheckMultipleSelect()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            allowMultipleItemSelect = true;
        }
        else
        {
            allowMultipleItemSelect = false;
        }
    }

    /// <summary>
    /// Down arrow adds upperRoad and up arrow adds lowerRoad after the selected piece. Left and
    /// right turns are allowed only when the last ramp angle is within 0.1 degree of level or Shift
    /// is held. Example: a Tip with eulerAngles.x 280 gives an angle of 10, so turns need Shift.
    /// </summary>
    private void SequentialModeUpdate()
    {
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            InstantiateNewObject(upperRoad, false);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            InstantiateNewObject(lowerRoad, false);
        }
        if (Mathf.Abs(angle) < 0.1f || Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                InstantiateNewObject(leftRoad, false);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                InstantiateNewObject(rightRoad, false);
            }
        }
    }

    /// <summary>
    /// With Shift, arrows and Page keys rotate the selection by gridSnap degrees once per press.
    /// Without Shift, held keys move it by gridSnap units at most once every 0.08 s of
    /// Time.fixedTime, about 12 steps a second. All held keys share one step, so two arrows held
    /// together move diagonally.
    /// </summary>
    private void FreePlacementModeUpdate()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                RotateItems(MoveDirection.Down, gridSnap);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                RotateItems(MoveDirection.Up, gridSnap);
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                RotateItems(MoveDirection.Foward, gridSnap);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                RotateItems(MoveDirection.Backward, gridSnap);
            }
            if (Input.GetKeyDown(KeyCode.PageDown))
            {
                RotateItems(MoveDirection.Right, gridSnap);
            }
            if (Input.GetKeyDown(KeyCode.PageUp))
            {
                RotateItems(MoveDirection.Left, gridSnap);
            }
        }
        else if (Time.fixedTime - lastTime > 0.08f)
        {
            lastTime = Time.fixedTime;
            if (Input.GetKey(KeyCode.PageDown))
            {
                MoveItems(MoveDirection.Down, gridSnap);
            }
            if (Input.GetKey(KeyCode.PageUp))
            {
                MoveItems(MoveDirection.Up, gridSnap);
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                MoveItems(MoveDirection.Backward, gridSnap);
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                MoveItems(MoveDirection.Foward, gridSnap);
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                MoveItems(MoveDirection.Right, gridSnap);
            }
            if (Input.GetKey(KeyCode.RightArrow))
            {
                MoveItems(MoveDirection.Left, gridSnap);
            }
        }
    }

    /// <summary>
    /// Ctrl or Command with a left click places the current decoration on the road under the
    /// cursor, and a plain left click selects. Holding Ctrl or Command with the right button runs
    /// removal on every frame the button stays down.
    /// </summary>
    private void DecorationModeUpdate()
    {
        bool commandHeld = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand);
        if (commandHeld && Input.GetMouseButtonDown(0))
        {
            PlaceDecoration();
        }
        else if (Input.GetMouseButtonDown(0))
        {
            MouseSelection(false);
        }
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftCommand))
        {
            if (Input.GetMouseButton(1))
            {
                RemoveDecoration();
            }
        }
    }

    /// <summary>
    /// Ignores clicks over UI elements. The multiple-select flag is set from the argument before
    /// picking, so a Ctrl click adds and a plain click replaces.
    /// </summary>
    private void MouseSelection(bool AllowMultipleSelect = false)
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            allowMultipleItemSelect = AllowMultipleSelect;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                Transform hitTransform = hit.transform;
                SelectItem(hitTransform);
            }
        }
    }

    /// <summary>
    /// A hit on a collider tagged Gizmo moves the gizmo. Any other hit selects the object and hands
    /// its parent to the gizmo, so InitializeGizmo must have run and the hit collider needs a
    /// parent.
    /// </summary>
    private void GizmoSelection()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.CompareTag("Gizmo"))
                {
                    UpdateGizmo();
                }
                else
                {
                    Transform hitTransform = hit.transform;
                    SelectItem(hitTransform);
                    InGameGizmo inGameGizmo = gizmo.GetComponent<InGameGizmo>();
                    inGameGizmo.SetSelectedObject(hit.transform.parent.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Places only on hits tagged Road. The copy is made as a child of the road, positioned
    /// according to the prefab's tag, then moved under the object named Level; tags not listed keep
    /// the position they got at instantiation. Example: a coin lands 0.75 above the hit point with
    /// identity rotation and raises coinCount by one.
    /// </summary>
    private void PlaceDecoration()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (!hit.transform.gameObject.CompareTag("Road"))
                {
                    return;
                }
                Transform road = hit.transform;
                GameObject decoration = Instantiate(filteredItems[roadVariant], road);
                ItemOriginComponent origin = decoration.AddComponent<ItemOriginComponent>();
                origin.prefabName = filteredItems[roadVariant].name;
                if (filteredItems[roadVariant].CompareTag("Decoration"))
                {
                    decoration.transform.position = hit.point;
                }
                else if (filteredItems[roadVariant].CompareTag("Coin"))
                {
                    decoration.transform.position = hit.point + new Vector3(0f, 0.75f, 0f);
                    decoration.transform.rotation = Quaternion.identity;
                    UpdateCoinCountText(coinCount += 1);
                }
                else if (filteredItems[roadVariant].CompareTag("TimerPickUp"))
                {
                    decoration.transform.position = hit.point + new Vector3(0f, 0.75f, 0f);
                    decoration.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
                }
                else if (filteredItems[roadVariant].CompareTag("FragileBox"))
                {
                    decoration.transform.position = hit.point + new Vector3(0f, 0.6f, 0f);
                }
                else if (filteredItems[roadVariant].CompareTag("BuyukDekor"))
                {
                    decoration.transform.position = hit.transform.position;
                }
                else if (filteredItems[roadVariant].CompareTag("NosPickUp"))
                {
                    decoration.transform.position = hit.point + new Vector3(0f, 1f, 0f);
                    decoration.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
                }
                // Enables the picker, matching decoration mode, where ToggleDecorationPickers
                // turns them on for all objects.
                DecorationBaseSelector baseSelector = decoration.GetComponent<DecorationBaseSelector>();
                if (baseSelector != null && baseSelector.DecorationPicker != null)
                {
                    baseSelector.DecorationPicker.SetActive(true);
                }
                decoration.transform.parent = GameObject.Find("Level").transform;
                objects.Add(decoration);
            }
        }
    }

    /// <summary>
    /// Only hits tagged Decoration, BuyukDekor, Coin or FragileBox count. An undo snapshot is
    /// requested before the object owning the DecorationBaseSelector is destroyed, and a Coin hit
    /// lowers coinCount.
    /// </summary>
    private void RemoveDecoration()
    {
        if (!EventSystem.current.IsPointerOverGameObject())
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                GameObject hitObject = hit.transform.gameObject;
                if (hitObject.CompareTag("Decoration") || hitObject.CompareTag("BuyukDekor") || hitObject.CompareTag("Coin") || hitObject.CompareTag("FragileBox"))
                {
                    dispatcher.Dispatch(EditorEvents.SaveForUndo);
                    DecorationBaseSelector baseSelector = hit.transform.GetComponentInParent<DecorationBaseSelector>();
                    if (baseSelector != null)
                    {
                        Destroy(baseSelector.gameObject);
                    }
                    if (hitObject.CompareTag("Coin"))
                    {
                        UpdateCoinCountText(coinCount -= 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves the clicked collider to its owner: a DecorationBaseSelector parent first, then
    /// RoadItemSelectingComponent, then CoinItemSelectingComponent. The camera focuses on the owner
    /// even when it is already selected; otherwise a SelectedItemComponent is added. Selecting a
    /// road or decoration clears the coins, and selecting a coin clears the roads. The same-type
    /// list is cleared unless multiple selection is allowed, and the item is appended after that
    /// clearing so its marker survives.
    /// </summary>
    private void SelectItem(Transform obj)
    {
        GameObject item = null;
        DecorationBaseSelector decorationSelector = obj.gameObject.GetComponentInParent<DecorationBaseSelector>();
        if (decorationSelector != null)
        {
            item = decorationSelector.gameObject;
            dispatcher.Dispatch(CameraEvent.FocusToTarget, item);
            if (item.GetComponent<SelectedItemComponent>())
            {
                return;
            }
            item.AddComponent<SelectedItemComponent>();
            ClearSelectedCoins();
            if (selectedRoads.Count > 0 && !allowMultipleItemSelect)
            {
                ClearSelectedItems();
            }
            selectedRoads.Add(item);
            UpdateInformationText(obj);
            return;
        }

        RoadItemSelectingComponent roadSelector = obj.gameObject.GetComponentInParent<RoadItemSelectingComponent>();
        if (roadSelector != null)
        {
            item = roadSelector.gameObject;
            dispatcher.Dispatch(CameraEvent.FocusToTarget, item);
            if (item.GetComponent<SelectedItemComponent>())
            {
                return;
            }
            item.AddComponent<SelectedItemComponent>();
            ClearSelectedCoins();
            if (selectedRoads.Count > 0 && !allowMultipleItemSelect)
            {
                ClearSelectedItems();
            }
            selectedRoads.Add(item);
            UpdateInformationText(obj);
        }
        else if (obj.gameObject.GetComponentInParent<CoinItemSelectingComponent>() != null)
        {
            item = obj.gameObject.GetComponentInParent<CoinItemSelectingComponent>().gameObject;
            dispatcher.Dispatch(CameraEvent.FocusToTarget, item);
            if (item.GetComponent<SelectedItemComponent>())
            {
                return;
            }
            item.AddComponent<SelectedItemComponent>();
            ClearSelectedItems();
            if (selectedCoins.Count > 0 && !allowMultipleItemSelect)
            {
                ClearSelectedCoins();
            }
            selectedCoins.Add(item);
        }
    }

    /// <summary>
    /// Maps editor directions to world axes: Left and Right to ±x, Up and Down to ±z, Foward to -y
    /// and Backward to +y. The result serves as both a translation vector and a rotation axis.
    /// </summary>
    private Vector3 GetDirectionVector(MoveDirection direction)
    {
        switch (direction)
        {
            case MoveDirection.Left:
                return Vector3.left;
            case MoveDirection.Right:
                return Vector3.right;
            case MoveDirection.Up:
                return Vector3.forward;
            case MoveDirection.Down:
                return Vector3.back;
            case MoveDirection.Foward:
                return Vector3.down;
            case MoveDirection.Backward:
                return Vector3.up;
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Coins move a tenth as far as roads: with gridSnap 0.01, roads move 0.01 and coins 0.001
    /// units per call.
    /// </summary>
    private void MoveItems(MoveDirection direction, float grid = 0.1f)
    {
        Vector3 vector = GetDirectionVector(direction);
        foreach (GameObject coin in selectedCoins)
        {
            coin.transform.Translate(vector * grid * 0.1f, Space.World);
        }
        foreach (GameObject road in selectedRoads)
        {
            road.transform.Translate(vector * grid, Space.World);
        }
    }

    /// <summary>
    /// Coins each rotate about their own pivot. Roads turn together around a temporary pivot at the
    /// first selected road, so a selection of several pieces turns as one rigid block. Afterwards
    /// every road is moved under the pivot's parent, which is the first road's parent, and the
    /// angle readout is refreshed. Example: with gridSnap 1, each press turns 1 degree.
    /// </summary>
    private void RotateItems(MoveDirection direction, float grid = 0.1f)
    {
        Vector3 vector = GetDirectionVector(direction);
        foreach (GameObject coin in selectedCoins)
        {
            coin.transform.Rotate(vector * grid, Space.World);
        }
        if (selectedRoads.Count > 0)
        {
            GameObject pivot = new GameObject();
            pivot.transform.parent = selectedRoads[0].transform.parent;
            pivot.transform.position = selectedRoads[0].transform.position;
            foreach (GameObject road in selectedRoads)
            {
                road.transform.parent = pivot.transform;
            }
            pivot.transform.Rotate(vector * grid, Space.Self);
            foreach (GameObject road in selectedRoads)
            {
                road.transform.parent = pivot.transform.parent;
            }
            Destroy(pivot);
            UpdateInformationText(selectedRoads[0].transform);
        }
    }

    /// <summary>
    /// Restores the original materials before removing each marker, so the object looks as it did
    /// before selection. Null or destroyed entries and entries without a marker are skipped.
    /// </summary>
    private void ClearSelectedList(List<GameObject> list)
    {
        foreach (GameObject item in list)
        {
            if (item == null)
            {
                continue;
            }
            SelectedItemComponent selected = item.GetComponent<SelectedItemComponent>();
            if (selected == null)
            {
                continue;
            }
            selected.ResetRenderers();
            Destroy(selected);
        }
        list.Clear();
    }

    private void ClearSelectedCoins()
    {
        ClearSelectedList(selectedCoins);
        selectedCoins = new List<GameObject>();
    }

    private void ClearSelectedItems()
    {
        ClearSelectedList(selectedRoads);
        selectedRoads = new List<GameObject>();
    }

    private void PlaceFencesBothSides()
    {
        PlaceFenceToSide(true);
        PlaceFenceToSide(false);
    }

    /// <summary>
    /// Builds the fence name from the road's instance name minus its last seven characters, the
    /// length of "(Clone)". Example: 4(Clone) with IsLeft gives the Resources path
    /// Mountains/4_Fence_L. Roads without a matching prefab are skipped; each fence copies its
    /// road's position and rotation and gets selection and origin components.
    /// </summary>
    private void PlaceFenceToSide(bool IsLeft)
    {
        foreach (GameObject road in selectedRoads)
        {
            string fenceName = road.name.Remove(road.name.Length - 7) + "_Fence_";
            fenceName += IsLeft ? "L" : "R";
            GameObject fencePrefab = Resources.Load("Mountains/" + fenceName) as GameObject;
            if (fencePrefab != null)
            {
                GameObject fence = Instantiate(fencePrefab, levelContainer.transform);
                fence.transform.position = road.transform.position;
                fence.transform.rotation = road.transform.rotation;
                fence.transform.SetParent(levelContainer.transform);
                fence.AddComponent<RoadItemSelectingComponent>();
                ItemOriginComponent origin = fence.AddComponent<ItemOriginComponent>();
                origin.prefabName = fenceName;
                objects.Add(fence);
            }
        }
    }

    /// <summary>
    /// Requests an undo snapshot, then, for each selected road, joins its previous and next
    /// neighbours when both exist and destroys the road at once. DestroyImmediate means the object
    /// is already gone when SelectItem runs below. The last previous neighbour found is selected so
    /// placement can continue from it; with none found, the selection is cleared. Coins are
    /// destroyed, lowering coinCount once for each coin.
    /// </summary>
    private void DeleteSelected()
    {
        dispatcher.Dispatch(EditorEvents.SaveForUndo);
        ItemOriginComponent previousOrigin = null;
        ItemOriginComponent nextOrigin = null;
        if (selectedRoads.Count > 0)
        {
            foreach (GameObject road in selectedRoads)
            {
                ItemOriginComponent origin = road.GetComponent<ItemOriginComponent>();
                if (origin.previousPiece != null)
                {
                    previousOrigin = origin.previousPiece.GetComponent<ItemOriginComponent>();
                }
                if (origin.nextPiece != null)
                {
                    nextOrigin = origin.nextPiece.GetComponent<ItemOriginComponent>();
                }
                if (previousOrigin != null && nextOrigin != null)
                {
                    previousOrigin.nextPiece = nextOrigin.gameObject;
                    nextOrigin.previousPiece = previousOrigin.gameObject;
                }
                DestroyImmediate(road);
            }
            if (previousOrigin != null)
            {
                SelectItem(previousOrigin.transform);
            }
            else
            {
                ClearSelectedItems();
            }
        }
        if (selectedCoins.Count > 0)
        {
            foreach (GameObject coin in selectedCoins)
            {
                Destroy(coin);
                UpdateCoinCountText(coinCount -= 1);
            }
            ClearSelectedCoins();
        }
    }

    /// <summary>
    /// Runs 100 passes of 1000 InstantiateNewObject calls. Random.Range(0, 7) yields 0 to 6, and 5
    /// and 6 fall to default, so the first filtered item has odds of 3 in 7 and each turn or slope
    /// piece 1 in 7. Each call needs a selected road and then reselects its new piece, so pieces
    /// chain on from the current selection.
    /// </summary>
    private void RandomGenerate()
    {
        for (int i = 0; i < 100; i++)
        {
            lastPiece = null;
            for (int j = 0; j < 1000; j++)
            {
                switch (Random.Range(0, 7))
                {
                    case 0:
                        InstantiateNewObject(filteredItems[0], false);
                        break;
                    case 1:
                        InstantiateNewObject(upperRoad, false);
                        break;
                    case 2:
                        InstantiateNewObject(lowerRoad, false);
                        break;
                    case 3:
                        InstantiateNewObject(leftRoad, false);
                        break;
                    case 4:
                        InstantiateNewObject(rightRoad, false);
                        break;
                    default:
                        InstantiateNewObject(filteredItems[0], false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Removes the most recently registered object and points lastPiece at the new last entry, or
    /// at null when none remain.
    /// </summary>
    private void DeleteObject()
    {
        if (objects.Count > 0)
        {
            GameObject last = objects[objects.Count - 1];
            objects.Remove(last);
            Destroy(last);
            if (objects.Count > 0)
            {
                lastPiece = objects[objects.Count - 1];
            }
            else
            {
                lastPiece = null;
            }
        }
    }

    /// <summary>
    /// Puts one coin 0.75 units above each selected road's pivot with identity rotation, then moves
    /// it under the road's parent. Returns the last coin made, or null when nothing is selected.
    /// </summary>
    private GameObject InstantiateNewCoin()
    {
        GameObject coin = null;
        if (selectedRoads.Count > 0)
        {
            foreach (GameObject road in selectedRoads)
            {
                coin = Instantiate(coinModel, road.transform);
                coin.AddComponent<CoinItemSelectingComponent>();
                ItemOriginComponent origin = coin.AddComponent<ItemOriginComponent>();
                origin.prefabName = coinModel.name;
                coin.transform.position = road.transform.position + new Vector3(0f, 0.75f, 0f);
                coin.transform.rotation = Quaternion.identity;
                coin.transform.parent = road.transform.parent;
                objects.Add(coin);
                UpdateCoinCountText(coinCount += 1);
            }
        }
        return coin;
    }

    /// <summary>
    /// Needs a selected road unless noNeedTip is set; a destroyed first selection resets the list,
    /// which then counts as no selection. The copy is made as a child of lastPiece's Tip, so a zero
    /// localPosition snaps it onto the tip with the tip's rotation. It is then moved under
    /// levelContainer, keeping that world position and rotation. Without a lastPiece it sits at the
    /// container's origin.
    /// </summary>
    public void InstantiateNewObject(GameObject baseObject, bool noNeedTip = false)
    {
        if (selectedRoads.Count > 0 && selectedRoads[0] == null)
        {
            selectedRoads = new List<GameObject>();
        }
        if (!noNeedTip && selectedRoads.Count <= 0)
        {
            return;
        }
        if (!noNeedTip)
        {
            lastPiece = selectedRoads[0];
        }
        dispatcher.Dispatch(EditorEvents.SaveForUndo);
        roadPieceIterator++;
        GameObject piece;
        if (lastPiece != null)
        {
            Transform tip = lastPiece.transform.Find("Tip");
            piece = Instantiate(baseObject, tip.transform.position, tip.rotation, tip.transform);
        }
        else
        {
            piece = Instantiate(baseObject, levelContainer.transform);
        }
        piece.transform.localPosition = Vector3.zero;
        piece.transform.localScale = Vector3.one;
        piece.transform.SetParent(levelContainer.transform);
        objects.Add(piece);
        dispatcher.Dispatch(EditorEvents.PieceCreated, piece);
        levelInfoModel.currentPiece = piece;
        // Must run while lastPiece still holds the previous piece, so the previousPiece link is
        // set. It must also come before SelectItem, which finds the piece through the
        // RoadItemSelectingComponent added here.
        AddEditorComponents(baseObject, piece);
        ClearSelectedCoins();
        // Clears both selections, so the new piece becomes the only one and the next placement
        // continues from its Tip.
        ClearSelectedItems();
        SelectItem(piece.transform);
        UpdateInformationText(piece.transform.Find("Tip"));
        dispatcher.Dispatch(CameraEvent.FocusToTarget, piece);
        lastPiece = piece;
    }

    /// <summary>
    /// Places a piece behind the first selected road. It starts at that road's pivot with the Tip's
    /// rotation flipped 180 degrees about x and y. It then turns 180 degrees about the vertical
    /// through the midpoint of its own pivot and Tip, which swaps its two ends in the horizontal
    /// plane, so its Tip lands over the selected road's pivot.
    /// </summary>
    public void InstantiateNewObjectBackwards(GameObject baseObject, bool noNeedTip = false)
    {
        if (selectedRoads.Count < 1)
        {
            return;
        }
        dispatcher.Dispatch(EditorEvents.SaveForUndo);
        roadPieceIterator++;
        GameObject piece = Instantiate(baseObject, selectedRoads[0].transform.position, selectedRoads[0].transform.Find("Tip").rotation * Quaternion.Euler(180f, 180f, 0f), selectedRoads[0].transform);
        piece.transform.localPosition = Vector3.zero;
        piece.transform.localScale = Vector3.one;
        piece.transform.SetParent(levelContainer.transform);
        // pos - (pos - tip) * 0.5 is the midpoint: a pivot at (0,0,0) and a Tip at (0,0,10) give
        // (0,0,5).
        Vector3 center = piece.transform.position - (piece.transform.position - piece.transform.Find("Tip").position) * 0.5f;
        piece.transform.RotateAround(center, Vector3.up, 180f);
        objects.Add(piece);
        dispatcher.Dispatch(EditorEvents.PieceCreated, piece);
        levelInfoModel.currentPiece = piece;
        AddEditorComponents(baseObject, piece);
        ClearSelectedCoins();
        ClearSelectedItems();
        SelectItem(piece.transform);
        UpdateInformationText(piece.transform.Find("Tip"));
        dispatcher.Dispatch(CameraEvent.FocusToTarget, piece);
        lastPiece = piece;
    }

    /// <summary>
    /// Reads the ramp angle as eulerAngles.x minus 270 and stores it in angle for
    /// SequentialModeUpdate. Unity reports eulerAngles from 0 to 360, so an x of 270 shows 0° and
    /// 285 shows 15°.
    /// </summary>
    public void UpdateInformationText(Transform transform)
    {
        if (informationAngleText != null && transform != null)
        {
            angle = transform.eulerAngles.x - 270f;
            informationAngleText.text = "Ramp: " + angle + "°";
        }
    }

    /// <summary>
    /// Registers an object created elsewhere, so level-wide operations include it and it can be
    /// selected as a road.
    /// </summary>
    public void CreatePiece(GameObject go)
    {
        objects.Add(go);
        go.AddComponent<RoadItemSelectingComponent>();
    }

    /// <summary>
    /// Adds the selection and origin components. prefabName gets the source prefab's name, without
    /// the (Clone) suffix that the instance name carries.
    /// </summary>
    private void AddEditorComponents(GameObject baseObject, GameObject instance)
    {
        instance.AddComponent<RoadItemSelectingComponent>();
        ItemOriginComponent origin = instance.AddComponent<ItemOriginComponent>();
        origin.prefabName = baseObject.name;
        if (lastPiece != null)
        {
            origin.previousPiece = lastPiece;
        }
    }

    /// <summary>
    /// Destroys every registered object at once, front to back. Both selection lists are replaced
    /// without restoring materials, and lastPiece is reset so the next placement starts at
    /// levelContainer.
    /// </summary>
    public void ClearLevel()
    {
        while (objects.Count > 0)
        {
            GameObject item = objects[0];
            objects.Remove(item);
            DestroyImmediate(item);
        }
        lastPiece = null;
        selectedRoads = new List<GameObject>();
        selectedCoins = new List<GameObject>();
    }

    public void InstantiteStartLine()
    {
        InstantiateNewObject(startLine, true);
    }

    public void InstantiateEndLine()
    {
        InstantiateNewObject(endLine, true);
    }

    public void InstantiateStraightRoad()
    {
        InstantiateNewObject(straightRoads[0], false);
    }

    /// <summary>
    /// For Straight, a random variant from index 1 upward is chosen with beautificationFactor
    /// percent odds. Random.Range(0, 100) gives 0 to 99, so a factor of 30 picks a variant 30 times
    /// in 100. That branch needs at least two straight roads.
    /// </summary>
    public void InstantiateGeneratorRoad(GeneratorPieceTypes data)
    {
        switch (data)
        {
            case GeneratorPieceTypes.Straight:
                if (Random.Range(0, 100) < generatorParameters.beautificationFactor)
                {
                    InstantiateNewObject(straightRoads[Random.Range(1, straightRoads.Count)], false);
                }
                else
                {
                    InstantiateNewObject(straightRoads[0], false);
                }
                break;
            case GeneratorPieceTypes.Up:
                InstantiateNewObject(upperRoad, false);
                break;
            case GeneratorPieceTypes.Down:
                InstantiateNewObject(lowerRoad, false);
                break;
            case GeneratorPieceTypes.Left:
                InstantiateNewObject(leftRoad, false);
                break;
            case GeneratorPieceTypes.Right:
                InstantiateNewObject(rightRoad, false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds count copies of the first cable bridge, each after the one before, since every
    /// placement reselects the new piece.
    /// </summary>
    public void BuildRopeBridge(int count)
    {
        for (int i = 0; i < count; i++)
        {
            InstantiateNewObject(cableBridge[0], false);
        }
    }

    /// <summary>
    /// Builds count + 2 pieces: largeBridge[2] first, count middle sections of largeBridge[0], then
    /// largeBridge[1]. A count of 3 gives five pieces. A selected road is needed to start from.
    /// </summary>
    public void BuildBridge(int count)
    {
        InstantiateNewObject(largeBridge[2], false);
        for (int i = 0; i < count; i++)
        {
            InstantiateNewObject(largeBridge[0], false);
        }
        InstantiateNewObject(largeBridge[1], false);
    }

    /// <summary>
    /// Destroys objects whose prefabName is Coin. Their entries stay in objects and read as null
    /// once Unity destroys them at the end of the frame.
    /// </summary>
    public void DeleteAllCoins()
    {
        foreach (GameObject item in objects)
        {
            if (item != null)
            {
                ItemOriginComponent origin = item.GetComponent<ItemOriginComponent>();
                if (origin != null && origin.prefabName == "Coin")
                {
                    Destroy(origin.gameObject);
                }
            }
        }
    }

    public void GenerateRandomCoins()
    {
        StartCoroutine(GenerateRandomCoinsCoRoutine());
    }

    private IEnumerator GenerateRandomCoinsCoRoutine()
    {
        int minCoinCount = 3;
        int maxCoinCount = 10;
        int i = 1;
        while (i <= 100)
        {
            // progress scales i over 90: i = 45 gives Lerp(3, 10, 0.5) = 6.5, logged as 6. Lerp
            // clamps, so any i above 90 stays at 10.
            float progress = i / 90f;
            float coinCount = Mathf.Lerp(minCoinCount, maxCoinCount, progress);
            Debug.Log("Loading level " + i.ToString() + " Coins:" + ((int)coinCount).ToString());
            yield return null;
            yield break;
        }
    }

    /// <summary>
    /// Removes existing coins, then puts up to coinCount coins on roads whose instance names are in
    /// a fixed list, one coin per road. Each coin is shifted sideways by up to 1.3 units along its
    /// local left axis. The first exception, for example from an empty candidate list, logs a
    /// message and stops the loop.
    /// </summary>
    public void AddRandomCoinsToCurrentLevel(int coinCount)
    {
        int remaining = coinCount;
        List<GameObject> allObjects = new List<GameObject>();
        List<GameObject> candidates = new List<GameObject>();
        List<GameObject> unused = new List<GameObject>();
        DeleteAllCoins();
        // Works on a copy because InstantiateNewCoin appends to objects while coins are added.
        foreach (GameObject item in objects)
        {
            allObjects.Add(item);
        }
        foreach (GameObject item in allObjects)
        {
            if (item != null)
            {
                if (item.name == "1_1(Clone)" || item.name == "1_3(Clone)" || item.name == "1_2(Clone)" || item.name == "1_C_1(Clone)" || item.name == "1_C_2(Clone)" || item.name == "1_C_3(Clone)" || item.name == "40(Clone)" || item.name == "39(Clone)" || item.name == "mg1(Clone)" || item.name == "mg2(Clone)" || item.name == "mg3(Clone)" || item.name == "mg5(Clone)" || item.name == "mg4(Clone)" || item.name == "22(Clone)" || item.name == "8(Clone)" || item.name == "9(Clone)" || item.name == "4(Clone)" || item.name == "5(Clone)")
                {
                    candidates.Add(item);
                }
            }
        }
        while (remaining > 0)
        {
            try
            {
                GameObject road = candidates[Random.Range(0, candidates.Count - 1)];
                candidates.Remove(road);
                SelectItem(road.transform);
                GameObject coin = InstantiateNewCoin();
                coin.transform.Translate(Vector3.left * Random.Range(-1.3f, 1.3f));
                remaining--;
            }
            catch
            {
                Debug.Log("Level not suitable for coin generation");
                break;
            }
        }
    }

    /// <summary>
    /// Destroys coin objects, then selects each registered object and adds coins to the selection.
    /// ToArray gives a snapshot, because InstantiateNewCoin appends to objects inside the loop.
    /// </summary>
    public void old_GenerateRandomCoins()
    {
        foreach (GameObject item in objects)
        {
            if (item != null)
            {
                ItemOriginComponent origin = item.GetComponent<ItemOriginComponent>();
                if (origin != null && origin.prefabName == "Coin")
                {
                    Destroy(origin.gameObject);
                }
            }
        }
        foreach (GameObject item in objects.ToArray())
        {
            if (item != null)
            {
                SelectItem(item.transform);
                InstantiateNewCoin();
            }
        }
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift entries still to be visited; only objects tagged
    /// Mountain are removed.
    /// </summary>
    private void ClearExBeauty()
    {
        for (int i = objects.Count - 1; i >= 0; i--)
        {
            if (objects[i] != null && objects[i].CompareTag("Mountain"))
            {
                DestroyImmediate(objects[i]);
                objects.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Rebuilds scenery. Old mountains are removed first. For about one Road-tagged object in ten,
    /// a small or medium mountain is placed 100 units to the left or right in x, at height 0,
    /// scaled between 2 and 5. count is fixed before the loop so new mountains are not visited, and
    /// up to two following objects are skipped after each one. The level is then saved, cleared and
    /// reloaded as TestLevel.
    /// </summary>
    public void RandomBeautify()
    {
        ClearExBeauty();
        for (int count = objects.Count, i = 0; i < count; i++)
        {
            if (Random.Range(0, 100) >= 10)
            {
                continue;
            }
            if (objects[i] != null)
            {
                ItemOriginComponent origin = objects[i].GetComponent<ItemOriginComponent>();
                if (origin != null && origin.gameObject.CompareTag("Road"))
                {
                    GameObject mountain;
                    if (Random.Range(0, 2) == 0)
                    {
                        mountain = Instantiate(smallMountain, GameObject.Find("Level").transform);
                    }
                    else
                    {
                        mountain = Instantiate(mediumMountain, GameObject.Find("Level").transform);
                    }
                    ItemOriginComponent mountainOrigin = mountain.AddComponent<ItemOriginComponent>();
                    // Keeps the instance name up to the first '(' so the (Clone) suffix is
                    // dropped.
                    mountainOrigin.prefabName = mountain.name.Split(new char[] { '(' })[0];
                    if (Random.Range(0, 2) == 0)
                    {
                        mountain.transform.position = new Vector3(objects[i].transform.position.x + 100f, 0f, objects[i].transform.position.z);
                    }
                    else
                    {
                        mountain.transform.position = new Vector3(objects[i].transform.position.x - 100f, 0f, objects[i].transform.position.z);
                    }
                    float scale = Random.Range(2f, 5f);
                    mountain.transform.localScale = new Vector3(scale, scale, scale);
                    objects.Add(mountain);
                    i += Random.Range(0, 3);
                }
            }
        }
        dispatcher.Dispatch(EditorEvents.RequestSave, "TestLevel");
        ClearLevel();
        dispatcher.Dispatch(EditorEvents.RequestLoad, "TestLevel");
    }

    /// <summary>
    /// Sets each straight piece's prefabName to a random one of the four names, then saves, clears
    /// and reloads the level as temp.
    /// </summary>
    public void RandomBeautify_Old()
    {
        List<string> straightNames = new List<string>();
        straightNames.Add("1_C_3");
        straightNames.Add("1_2");
        straightNames.Add("1_3");
        straightNames.Add("1_1");
        foreach (GameObject item in objects)
        {
            if (item != null)
            {
                ItemOriginComponent origin = item.GetComponent<ItemOriginComponent>();
                if (origin != null && straightNames.Contains(origin.prefabName))
                {
                    string newName = straightNames[Random.Range(0, straightNames.Count)];
                    origin.prefabName = newName;
                }
            }
        }
        dispatcher.Dispatch(EditorEvents.RequestSave, "temp");
        ClearLevel();
        dispatcher.Dispatch(EditorEvents.RequestLoad, "temp");
    }

    private void DisableAllDecorationColliders()
    {
        ToggleDecorationPickers(false);
    }

    private void EnableAllDecorationColliders()
    {
        ToggleDecorationPickers(true);
    }

    /// <summary>
    /// Turns the DecorationPicker of each registered object's DecorationBaseSelector on or off.
    /// </summary>
    private void ToggleDecorationPickers(bool Enabled)
    {
        foreach (GameObject item in objects)
        {
            if (item != null)
            {
                DecorationBaseSelector baseSelector = item.GetComponentInChildren<DecorationBaseSelector>();
                if (baseSelector != null && baseSelector.DecorationPicker != null)
                {
                    baseSelector.DecorationPicker.SetActive(Enabled);
                }
            }
        }
    }

    /// <summary>
    /// The road modes hide decoration pickers and return to all roads; decoration mode shows them
    /// and switches to the decoration list, clearing the selections.
    /// </summary>
    internal void ChangePlacementMode(PlacementMode Mode)
    {
        placementMode = Mode;
        switch (placementMode)
        {
            case PlacementMode.SequentialMode:
                DisableAllDecorationColliders();
                OnFilterRoads(RoadCategories.AllRoads);
                break;
            case PlacementMode.FreePlacementMode:
                DisableAllDecorationColliders();
                OnFilterRoads(RoadCategories.AllRoads);
                break;
            case PlacementMode.DecorationMode:
                EnableAllDecorationColliders();
                OnFilterDecorations();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resets every category button to white, then tints the first one whose name matches red; with
    /// no match, all stay white.
    /// </summary>
    private void SelectCategory(string CategoryName)
    {
        DeselectAllCategories();
        for (int i = 0; categoryButtons != null && i < categoryButtons.Length; i++)
        {
            if (categoryButtons[i].name.Equals(CategoryName))
            {
                ColorBlock colors = categoryButtons[i].colors;
                colors.normalColor = Color.red;
                categoryButtons[i].colors = colors;
                break;
            }
        }
    }

    private void DeselectAllCategories()
    {
        for (int i = 0; categoryButtons != null && i < categoryButtons.Length; i++)
        {
            ColorBlock colors = categoryButtons[i].colors;
            colors.normalColor = Color.white;
            categoryButtons[i].colors = colors;
        }
    }

    /// <summary>
    /// Loads the Gizmo prefab from Resources and instantiates it only when none exists yet.
    /// </summary>
    public void InitializeGizmo()
    {
        if (gizmo == null)
        {
            gizmo = Instantiate(Resources.Load("Gizmo") as GameObject);
        }
    }

    /// <summary>
    /// ScreenToWorldPoint gets the mouse position with z of 0. z is then replaced by the gizmo's
    /// own z, so the gizmo moves only in x and y.
    /// </summary>
    private void UpdateGizmo()
    {
        gizmoPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        gizmoPos.z = gizmo.transform.position.z;
        InGameGizmo inGameGizmo = gizmo.GetComponent<InGameGizmo>();
        inGameGizmo.UpdatePosition(gizmoPos);
    }

    public void DestroyGizmo()
    {
        if (gizmo != null)
        {
            DestroyImmediate(gizmo);
        }
    }

    /// <summary>
    /// Without saved settings nothing changes. Otherwise the level label, grid snap, mode, category
    /// and variant are restored. FilterRoads must come before the indexing so the saved index
    /// refers to the saved category's list, and that index has to be in range.
    /// </summary>
    internal void LoadEditorSettings()
    {
        EditorSettingsData settings = EditorSettings.LoadEditorSettings();
        if (settings == null)
        {
            return;
        }
        LevelEditorSettings.LevelInfo = settings.levelInfo;
        levelInfoText.text = "Level : " + LevelEditorSettings.LevelInfo;
        LevelEditorSettings.isInfiniteTimeSelected = false;
        gridSnap = settings.gridSnap;
        dispatcher.Dispatch(EditorEvents.SetPlacementMode, settings.placementMode);
        FilterRoads(settings.roadCategory);
        roadVariant = settings.roadVariantIndex;
        dispatcher.Dispatch(EditorEvents.PieceChanged, filteredItems[settings.roadVariantIndex]);
        gridSnapText.text = "Grid Snap : " + gridSnap.ToString();
    }

    /// <summary>
    /// Stores the values that LoadEditorSettings restores.
    /// </summary>
    internal void SaveEditorSettings()
    {
        EditorSettings.SaveEditorSettings(new EditorSettingsData
        {
            levelInfo = LevelEditorSettings.LevelInfo,
            roadVariantIndex = roadVariant,
            roadCategory = roadCategory,
            placementMode = placementMode,
            gridSnap = gridSnap
        });
    }

    /// <summary>
    /// Callers pass an already updated value, as in coinCount += 1, so the field and the label
    /// agree.
    /// </summary>
    internal void UpdateCoinCountText(int CoinCount)
    {
        coinCount = CoinCount;
        CoinCountText.text = "Coin Count: " + coinCount.ToString();
    }

    /// <summary>
    /// Drops the first and last characters, expected to be brackets, splits the rest on commas and
    /// parses three floats with the invariant culture, so a dot is the decimal mark. Example:
    /// "(1.5,2,-3)" gives (1.5, 2, -3). Fewer than three parts throws.
    /// </summary>
    private Vector3 StringToVec3(string Raw)
    {
        Vector3 result;
        string[] parts = Raw.Substring(1, Raw.Length - 2).Split(new char[] { ',' });
        result.x = float.Parse(parts[0], CultureInfo.InvariantCulture);
        result.y = float.Parse(parts[1], CultureInfo.InvariantCulture);
        result.z = float.Parse(parts[2], CultureInfo.InvariantCulture);
        return result;
    }

    /// <summary>
    /// Destroys every object tagged Accident, which includes the heatmap root and, with it, its
    /// markers; then marks the heatmap as hidden.
    /// </summary>
    public void RemoveHeatmapData()
    {
        GameObject[] accidents = GameObject.FindGameObjectsWithTag("Accident");
        foreach (GameObject accident in accidents)
        {
            Destroy(accident);
        }
        HeatmapActive = false;
    }

    /// <summary>
    /// Each call toggles: when the heatmap is shown, it is removed. HeatmapActive is set before the
    /// level number is parsed, so a non-numeric LevelInfo shows nothing and the next call takes the
    /// removal branch. Rows for the current level become markers under one root tagged Accident,
    /// placed at fail_pos and scaled to half size; rem_time at or below zero selects HeatmapTime.
    /// </summary>
    internal void OnToggleHeatmap()
    {
        if (HeatmapActive)
        {
            RemoveHeatmapData();
            return;
        }
        HeatmapActive = true;
        int currentLevelIndex = -1;
        if (!int.TryParse(LevelEditorSettings.LevelInfo, out currentLevelIndex))
        {
            return;
        }
        HeatmapData heatmapData = LoadHeatmapData();
        List<HeatmapDataRow> levelRows = heatmapData.rows.FindAll(x => x.level_id == currentLevelIndex);
        Vector3 failPosition;
        GameObject heatmapRoot = new GameObject();
        heatmapRoot.name = "HeatmapRoot";
        heatmapRoot.tag = "Accident";
        foreach (HeatmapDataRow row in levelRows)
        {
            failPosition = StringToVec3(row.fail_pos);
            GameObject marker;
            if (row.rem_time <= 0d)
            {
                marker = Instantiate(HeatmapTime);
            }
            else
            {
                marker = Instantiate(HeatmapFail);
            }
            marker.transform.parent = heatmapRoot.transform;
            marker.transform.position = failPosition;
            marker.transform.localScale *= 0.5f;
            Material material = marker.GetComponent<Renderer>().material;
        }
    }

    /// <summary>
    /// Highlights a selected object. Start swaps each renderer's material for a Standard-shader
    /// copy with the same main texture, Update pulses its colour, and ResetRenderers puts the saved
    /// materials back before the component is destroyed.
    /// </summary>
    private class SelectedItemComponent : MonoBehaviour
    {
        private float lightningPhase;
        private Renderer[] renderersInObject;
        private Material[] initialMaterialsInObject;
        private Material[] standardMaterialsInObject;
        private Renderer[] renderersInChildren;
        private Material[] initialMaterialsInChildren;
        private Material[] standardMaterialsInChildren;

        /// <summary>
        /// Checks for a null array, so ResetRenderers does nothing when it is called before Start
        /// has run.
        /// </summary>
        private void Reset(ref Renderer[] renderers, ref Material[] initialMaterials)
        {
            for (int i = 0; renderers != null && i < renderers.Length; i++)
            {
                renderers[i].material = initialMaterials[i];
            }
        }

        /// <summary>
        /// Children are reset before the object itself, the reverse of Start.
        /// GetComponentsInChildren also returns the object's own renderers, and their child entry
        /// saved the Standard material set by the first Init. Resetting the object last gives them
        /// back their original material.
        /// </summary>
        public void ResetRenderers()
        {
            Reset(ref renderersInChildren, ref initialMaterialsInChildren);
            Reset(ref renderersInObject, ref initialMaterialsInObject);
        }

        /// <summary>
        /// Reading renderer.material gives the renderer its own material instance, so changes do
        /// not reach the shared asset.
        /// </summary>
        private void Init(out Renderer[] renderers, out Material[] initial, out Material[] standard, bool InChildren)
        {
            if (InChildren)
            {
                renderers = GetComponentsInChildren<Renderer>();
            }
            else
            {
                renderers = GetComponents<Renderer>();
            }
            initial = new Material[renderers.Length];
            standard = new Material[renderers.Length];
            for (int i = 0; renderers != null && i < renderers.Length; i++)
            {
                initial[i] = renderers[i].material;
                standard[i] = new Material(Shader.Find("Standard"));
                standard[i].mainTexture = initial[i].mainTexture;
                renderers[i].material = standard[i];
            }
        }

        /// <summary>
        /// The object-level Init must run first so the materials it saves are the originals.
        /// </summary>
        private void Start()
        {
            Init(out renderersInObject, out initialMaterialsInObject, out standardMaterialsInObject, false);
            Init(out renderersInChildren, out initialMaterialsInChildren, out standardMaterialsInChildren, true);
        }

        /// <summary>
        /// The phase advances by 8 radians a second. |sin| and |cos| drive the green and blue
        /// channels in turn, each repeating every π/8, about 0.39 s.
        /// </summary>
        private void Update()
        {
            lightningPhase += Time.deltaTime * 8f;
            Color color = new Color(0f, Mathf.Abs(Mathf.Sin(lightningPhase)), Mathf.Abs(Mathf.Cos(lightningPhase)));
            for (int i = 0; renderersInChildren != null && i < renderersInChildren.Length; i++)
            {
                renderersInChildren[i].material.color = color;
            }
            for (int i = 0; renderersInObject != null && i < renderersInObject.Length; i++)
            {
                renderersInObject[i].material.color = color;
            }
        }
    }

    /// <summary>The recorded fails that the heatmap and the difficulty read-out show.</summary>
    public static HeatmapData LoadHeatmapData()
    {
        // The path is relative, so it resolves against the process working directory. JsonUtility
        // expects a top-level object holding a rows array.
        using (StreamReader reader = new StreamReader("SILEd/Heatmap/heatmapdata.json"))
        {
            return JsonUtility.FromJson<HeatmapData>(reader.ReadToEnd());
        }
    }

    /// <summary>
    /// Serializable so that JsonUtility can fill it; the field names must match the JSON keys.
    /// </summary>
    [System.Serializable]
    public class HeatmapData
    {
        public List<HeatmapDataRow> rows = new List<HeatmapDataRow>();
    }

    [System.Serializable]
    public class HeatmapDataRow
    {
        /// <summary>
        /// fail_pos holds a bracketed, comma-separated vector read by StringToVec3.
        /// </summary>
        public int level_id;
        public int car_id;
        public string fail_pos;
        public double cur_time;
        public double rem_time;
    }

    private enum MoveDirection
    {
        Left,
        Right,
        Up,
        Down,
        Foward,
        Backward
    }
}
