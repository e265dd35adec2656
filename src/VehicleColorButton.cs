/*
 * Holds one paint asset plus its Color, Tick and PriceTag transforms, price icon and price text;
 * it has no behaviour.
 */
using UnityEngine;
using Assets.ScriptableObjects;
using UnityEngine.UI;

public class VehicleColorButton : MonoBehaviour {
    public VehicleColor vehicleColor;
    public Transform Color;
    public Transform Tick;
    public Transform PriceTag;
    public Image PriceIcon;
    public Text PriceText;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
