/*
 * Groups the hue, saturation, brightness and contrast values of a vehicle's base colour.
 */
using UnityEngine;

public struct VehicleColorBase
{
	public float hue;
	public float saturation;
	public float brightness;
	public float contrast;
}
