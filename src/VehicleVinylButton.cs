/*
 * Holds a vinyl sprite GameObject and id; lifecycle methods are empty.
 */
using UnityEngine;

public class VehicleVinylButton : MonoBehaviour
{
    public GameObject VinylSprite;
    public string id;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
