/*
 * Holds a road piece index and a transit time for other code to read; it has no behaviour of its
 * own.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class TransitTimeRegistryView : EventView {

    public int RoadPieceIndex;
    public float TransitTime;
}
