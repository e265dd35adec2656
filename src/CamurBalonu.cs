/*
 * The trigger handler is empty, so entering this object has no effect.
 */
using UnityEngine;

public class CamurBalonu : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        
    }		
	
}
