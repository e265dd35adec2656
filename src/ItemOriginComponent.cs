/*
 * Holds the data for one placed piece: its prefab name, two flags, and links to the previous and
 * next pieces.
 */
using UnityEngine;

public class ItemOriginComponent : MonoBehaviour
{
    public string prefabName;
    public bool isSorted;
    public bool isReorganized;
    public GameObject previousPiece;
    public GameObject nextPiece;
}
