/*
 * Writes the same log message whenever this object enters either a trigger or a collision.
 */
using UnityEngine;

public class ColliderComponent : MonoBehaviour
{

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Hey!");
    }
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Hey!");
    }
}
