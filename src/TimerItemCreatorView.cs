/*
 * Builds a list of road pieces where a bonus timer can be placed, then spawns a single timer when
 * the remaining time runs low. CreateTimerPoints runs from Start and scans the direct children of
 * levelContainerRoot. It keeps each piece with a positive transit time, stores the piece's
 * distance to the start line and its transit time raised by a tolerance percentage, and sorts the
 * list by that time. Update waits until checkForTimerItemCreate is set and the remaining time is
 * strictly between 0.5 and 5. It then asks FindSuitableItemPlace for a piece and instantiates the
 * prefab on it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;
using UnityEngine;

public class TimerItemCreatorView : EventView
{
    public GameObject timerItemPrefab;
    public Transform levelContainerRoot;

    [HideInInspector] 
    public bool checkForTimerItemCreate;

    [Inject] 
    public IGameModel gameModel { get; set; }

    private List<TransitRoadItem> items = new List<TransitRoadItem>();

    private Vector3 StartLinePos = Vector3.zero;

    private Transform StartLineTransform;

    private bool timerItemCreated;

    protected override void Start()
    {
        CreateTimerPoints();
    }
    
    private void Update()
    {
        if(checkForTimerItemCreate && !timerItemCreated && gameModel.RemainingTime > 0.5f && gameModel.RemainingTime < 5)
        {
            CreateSuitableTimerItem();
            // This flag is set even when no piece qualified, so each view makes at most one
            // placement attempt.
            timerItemCreated = true;
        }
    }

    void CreateSuitableTimerItem()
    {
        var transform = FindSuitableItemPlace(gameModel.CurrentTime);
        if (transform != null)
            CreateTimerItem(transform);
    }

    /// <summary>
    /// Returns the first piece, in transit-time order, that is farther from the start line than the
    /// player and more than 10 units from the player. For example, with the player 30 units from
    /// the start line, a piece at 25 is skipped, and a piece at 60 that is 20 units from the player
    /// is returned. Both distances are straight lines, not distances along the road.
    /// </summary>
    public Transform FindSuitableItemPlace(float CurrentTime)
    {
        // Needs an object tagged Player and a StartLineTransform assigned by CreateTimerPoints.
        var playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        var distanceToStartLine = Vector3.Distance(StartLineTransform.position, playerPosition);
        for (var j = 0; j < items.Count; j++)
        {
            var i = items[j];
            if (i == null)
                continue;
            var roadPiecePosition = i.rootTransform.position; 
            if (i.DistanceToStartline > distanceToStartLine && Vector3.Distance(roadPiecePosition, playerPosition) > 10)
            {
                return i.rootTransform;
            }
        }

        return null;
    }

    public void CreateTimerPoints()
    {
        // The list is cleared so that repeated calls rebuild it instead of appending duplicates.
        items.Clear();

        // If no such object exists, StartLinePos keeps its previous value, which is the world
        // origin on the first call, so distances are measured from there.
        var findGameObject = GameObject.Find("StartLine(Clone)");
        if (findGameObject != null)
        {
            StartLineTransform = findGameObject.transform;
            StartLinePos = StartLineTransform.position;
        }

        foreach (Transform roadPiece in levelContainerRoot.transform)
        {
            var transitTimeRegistryView = roadPiece.GetComponentInChildren<TransitTimeRegistryView>();
            if (transitTimeRegistryView != null)
            {
                if (transitTimeRegistryView.TransitTime > 0)
                {
                    var item = new TransitRoadItem
                    {
                        rootTransform = roadPiece,
                        transitTime = transitTimeRegistryView.TransitTime,
                        DistanceToStartline = Vector3.Distance(StartLinePos, roadPiece.position)
                    };
                    // With a tolerance of 20, a transit time of 10 becomes 12. Every item gets the
                    // same factor, so the sort order matches the raw times.
                    item.transitTime *=
                        (1f + GameConfig.TimerCreatingPlayerTolerancePercent / 100f);

                    items.Add(item);
                }
            }
        }

        // OrderBy is a stable sort, so pieces with equal times keep their child order.
        items = items.OrderBy(o => o.transitTime).ToList();
    }

    public void CreateTimerItem(Transform roadPiece)
    {
        // The prefab becomes a child of the road piece. Translate moves it 0.65 units along its
        // own forward axis, because Translate uses local space by default.
        var go = Object.Instantiate(timerItemPrefab, roadPiece);
        go.transform.Translate(Vector3.forward * 0.65f);
    }

    /// <summary>
    /// Holds one candidate piece, its straight-line distance to the start line and its scaled
    /// transit time.
    /// </summary>
    public class TransitRoadItem
    {
        public Transform rootTransform;
        public float DistanceToStartline;
        public float transitTime;
    }
}
