/*
 * Component with empty Start and Update; it has no runtime behaviour.
 */
using UnityEngine;

public class PedalTouchFollower : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
    }
}
