/*
 * Asset data for one vinyl: an id and decal sprite.
 */
using UnityEngine;

[CreateAssetMenu]
public class VehicleVinyl : ScriptableObject {
    public string id;
    public Sprite decalImage;
}
