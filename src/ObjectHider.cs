/*
 * Deactivates its own object on Start, so it stays hidden once play begins.
 */
using UnityEngine;

public class ObjectHider : MonoBehaviour
{
    void Start()
    {
        gameObject.SetActive(false);
    }

    void Update()
    {
        
    }
}
