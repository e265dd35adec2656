/*
 * Plain holder of level generator parameters and their defaults, such as a road length of 100 and
 * an altitude range from -100 to 100.
 */
using UnityEngine;

public class GeneratorParametersModel
{
	public float beautificationFactor;
	public bool asyncCreation;
	
    public int roadLenght = 100;
	
	public float roughnessPercent = 10;
	
	public float maxVerticalAngle = 15;
	public float minVerticalAngle = -15;
	
	public float maxAltitude = 100;
	public float minAltitude = -100;
	
	public float bridgeChance = 5;   
	public float ropeBridgeChance = 5;   
}
