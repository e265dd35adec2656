/*
 * A MonoBehaviour whose Start and Update bodies are empty, so it does nothing when attached.
 */
using UnityEngine;

public class GenericObjectPool : MonoBehaviour
{
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
