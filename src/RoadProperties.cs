/*
 * Per-road value that the level analysis puts on each road piece: crossingValue is the share of a
 * level's best time that crossing this piece adds.
 */
using UnityEngine;

public class RoadProperties : MonoBehaviour
{
    public float crossingValue;
}
